/*
 * Checks a server lock and version file before the game goes on. SetURL sets the address and
 * Create finds or makes the component. CheckServerInspect, run as a coroutine, downloads the file
 * with a five-second limit, strips a UTF-8 byte order mark and passes the text on.
 * OnResultInspectProcess parses it into ServerLockInfo, runs version checks through the asset
 * header when one is loaded, and reports through the delegate as (locked, message, server
 * version). Only a lock value of 1 reports true, after showing a message box whose OK button quits
 * the application.
 */
using UnityEngine;
using System.Collections;

using System.Net.Sockets;
using System;
using System.Text;

namespace Game
{
    public class ServerLockInfo
    {
        public ServerLockInfo() { }

        public string Version { get; set; }
        /// <summary>
        /// 1 means locked; any other value lets play continue.
        /// </summary>
        public int IsServerLock { get; set; }
        public string Message { get; set; }
    }

    public  class ServerInspectCheck : MonoBehaviour
    {
        /// <summary>
        /// Set-only; if it is never set, results are still worked out but not reported.
        /// </summary>
        private System.Action<bool, string, string> m_ResultInspectDelegate = null;

         bool   m_bRun   = false;

        private static string FULL_NAME = "ServerLockInfo.json.txt";
        private static string mInspectCheckUrl = string.Empty;

        public static void SetURL(string Url)
        {
            // Built from the given host and the fixed file name over plain http;
            // CheckServerInspect reads it when it starts.
            mInspectCheckUrl = "http://" + Url + @"/" + FULL_NAME;
        }

        public static string GetURL()
        {
            return mInspectCheckUrl;
        }


        static void StartCheck()
        {


        }

        
		public System.Action<bool, string, string> ResultInspectDelegate
        {
            set { m_ResultInspectDelegate = value; }
        }

        public static ServerInspectCheck Create()
        {
            // Reuses an instance already in the scene, so this path never creates a second
            // checker.
            var pReturnText = FindObjectOfType<ServerInspectCheck>();
            if (pReturnText == null)
            {
                GameObject goText = new GameObject("ServerInspectCheck");
                pReturnText = goText.AddComponent<ServerInspectCheck>();
            }

            return pReturnText;
        }

        public bool IsRun()
        {
            return m_bRun;
        }

        void OnResultInspectProcess( bool bSucced , string jSonData)
        {
            if (!bSucced)
            {
                if (m_ResultInspectDelegate != null)
                    m_ResultInspectDelegate( false , jSonData,string.Empty);
                return;
            }

            try
            {
                ServerLockInfo pServerLocInfo = GameUtil.JsonDeserialize<ServerLockInfo>(jSonData);

                // Without an asset header the version checks are skipped, and only the lock flag
                // decides the result.
                if (IManager<AssetManager>.Instance == null || IManager<AssetManager>.Instance.GetHeader() == null)
                {
                    if (pServerLocInfo.IsServerLock == 1)
                    {
                        Action err = () =>
                        {
                            Application.Quit();
                        };

                        Game.GUI.MessageBox.ShowOK(pServerLocInfo.Message, err, null);

                        if (m_ResultInspectDelegate != null)
                            m_ResultInspectDelegate(true, pServerLocInfo.Message, string.Empty);
                    }
                    else
                    {
                        if (m_ResultInspectDelegate != null)
                            m_ResultInspectDelegate(false, pServerLocInfo.Message, string.Empty);
                    }

                    return;
                }

                // As handled here, 1 reports that an APK update is needed and 2 reports a newer
                // client; any other value goes on to the next check.
                int nDownAPKOutCheck = IManager<AssetManager>.Instance.GetHeader().CheckDownApkVersion(Application.version, pServerLocInfo.Version);
                if (nDownAPKOutCheck == 1)
                {
                    if (m_ResultInspectDelegate != null)
                        m_ResultInspectDelegate(false, "APK Update", pServerLocInfo.Version);
                    return;
                }
                else if (nDownAPKOutCheck == 2)
                {
                    if (m_ResultInspectDelegate != null)
                        m_ResultInspectDelegate(false, "CheckDownApkVersion ClientVersion Higher", pServerLocInfo.Version);
                    return;
                }


                string strOldVersion = IManager<AssetManager>.Instance.GetHeader().GetOldVersionName();

                // Compares the old version name with the server's; a negative result reports an
                // invalid check and 1 a newer client, both with the server version as the third
                // argument.
                nDownAPKOutCheck = IManager<AssetManager>.Instance.GetHeader().CheckHigherVersion(strOldVersion, pServerLocInfo.Version);
                if (nDownAPKOutCheck <= -1)
                {
                    if (m_ResultInspectDelegate != null)
                        m_ResultInspectDelegate(false, "Invalid VersionCheck", pServerLocInfo.Version);
                    return;
                }
                else if (nDownAPKOutCheck == 1)
                {
                    if (m_ResultInspectDelegate != null)
                        m_ResultInspectDelegate(false, "CheckHigherVersion ClientVersion Higher", pServerLocInfo.Version);
                    return;
                }

                if (pServerLocInfo.IsServerLock == 1)
                {
                    Action err = () =>
                    {
                        Application.Quit();
                    };

                    Game.GUI.MessageBox.ShowOK(pServerLocInfo.Message, err, null);

                    if (m_ResultInspectDelegate != null)
                        m_ResultInspectDelegate(true, pServerLocInfo.Message, string.Empty);
                }
                else
                {
                    if (m_ResultInspectDelegate != null)
                        m_ResultInspectDelegate(false, pServerLocInfo.Message, string.Empty);
                }
            }
            catch (Exception err)
            {
                // Parse failures and errors from the header calls land here and are reported as
                // unlocked, with the exception message.
                if (m_ResultInspectDelegate != null)
                    m_ResultInspectDelegate(false, err.Message, string.Empty);
            }

        }

        void Update()
        {

        }

        /// <summary>
        /// Does nothing unless started with StartCoroutine; IsRun reports true while the download
        /// is pending.
        /// </summary>
        public IEnumerator CheckServerInspect()
        {
            m_bRun = true;
			string url = GetURL ();
			WWW www = new WWW(url);
            // Reduced by the frame time on each frame the request is pending; at 60 frames a
            // second the limit is about 300 frames.
            float TimeOut = 5.0f;
            bool bSucced = true;
            bool bTimeErr = false;
			while (!www.isDone)
            {
                TimeOut -= Time.deltaTime;
                if (TimeOut < 0.0f)
                {
                    bTimeErr = true;
                    bSucced = false;
                    break;
                }
                yield return null;
            }

            // Cleared before the result is processed, so IsRun is already false inside the
            // delegate.
            m_bRun = false;

            if (www.error == null && bSucced)
            {
                string jsonData = string.Empty;
                // A leading EF BB BF is the UTF-8 byte order mark; it is skipped so it never
                // reaches the JSON parser.
                if (www.bytes.Length >= 3 && www.bytes[0] == 0xef && www.bytes[1] == 0xbb && www.bytes[2] == 0xbf)
                {
                    jsonData = System.Text.Encoding.UTF8.GetString(www.bytes, 3, www.bytes.Length - 3);
                }
                else
                {
                    jsonData = System.Text.Encoding.UTF8.GetString(www.bytes, 0, www.bytes.Length);
                }

                OnResultInspectProcess(true, jsonData);

            }
            else
            {
                if (bTimeErr)
                {
                    OnResultInspectProcess(false, "ServerInspectCheck TimeOut Error!!");
                }
                else
                    OnResultInspectProcess(false, www.error);
            }

            // Disposed on every path, including a timeout, which drops the pending request.
            www.Dispose();
            yield return null;
        }
    }
}

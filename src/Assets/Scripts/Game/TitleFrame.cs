/*
 * Runs the title scene's setup when it wakes. OnAwake clears the lobby flag and the game start
 * day, then loads two byte arrays from the Base64 names of tagged scene objects into
 * Network.Secret. It makes sure Initializer has run, resets the Http queue and its error delegate,
 * and checks the InitXignCode result, where any failure ends in a confirm box that quits the app.
 * It then starts GCM, pushes LogicTitle and may log texture support. Start then clears stamina
 * data and plays the title BGM.
 */
using System;
using UnityEngine;
using Game.GUI;
using Game.Network;

namespace Game.Logo
{
    public class TitleFrame : SceneBase
    {
        /// <summary>
        /// Applied to UnityEngine.GUI.skin on every OnGUI pass, so immediate-mode GUI drawn while
        /// this scene is active uses it.
        /// </summary>
        public GUISkin defaultGUI;

        private void OnGUI()
		{
			UnityEngine.GUI.skin = defaultGUI;
		}

        /// <summary>
        /// Returns at once on success. On failure the error number becomes hex text, and six known
        /// codes each pick a GameText message. Every failure branch, known or not, shows a confirm
        /// box whose only action quits the application.
        /// </summary>
        private void InitXignCode()
        {
            int nErrorCode = 0;
            bool initRes = AndroidMgr.GetInstance().InitXignCode(ref nErrorCode);
            if (initRes == true)
            {
                return;
            }
            else
            {
                // Formats as uppercase hex without leading zeros, for example 255 becomes "FF";
                // the branches below are exact, case-sensitive string matches against this text.
                string errorCode = String.Format("{0:X}", nErrorCode);

                if (errorCode == "E0191017")
                {
                    MessageBox.ShowConfirm(GameText.GetText(802), () =>
                    {
                        Application.Quit();
                    });
                }
                else if (errorCode == "E0191015")
                {
                    MessageBox.ShowConfirm(GameText.GetText(803), () =>
                    {
                        Application.Quit();
                    });
                }
                else if (errorCode == "E019100B")
                {
                    MessageBox.ShowConfirm(GameText.GetText(804), () =>
                    {
                        Application.Quit();
                    });
                }
                else if (errorCode == "E0191019")
                {
                    MessageBox.ShowConfirm(GameText.GetText(805), () =>
                    {
                        Application.Quit();
                    });
                }
                else if (errorCode == "E0191016")
                {
                    MessageBox.ShowConfirm(GameText.GetText(806), () =>
                    {
                        Application.Quit();
                    });
                }
                else if (errorCode == "E0191018")
                {
                    MessageBox.ShowConfirm(GameText.GetText(807), () =>
                    {
                        Application.Quit();
                    });
                }
                else
                {
                    // Only codes outside the six known ones are reported to the server, and they
                    // get a fixed message with the code appended instead of a GameText entry.
                    TORROVEL.SingleMonoBehaviour<Http>.Instance.SendLog("XignCode", string.Format("InitErr Code = {0}"
                        , errorCode));

                    MessageBox.ShowConfirm("XignCode 보안문제로 앱을 종료합니다.\n ErrCode = " + errorCode, () =>
                    {
                        Application.Quit();
                    });
                }
            }
        }
		
		/// <summary>
		/// The Http queue is cleared and its error delegate set before InitXignCode runs, so the
		/// SendLog in its failure path goes through the freshly reset Http instance.
		/// </summary>
		public override void OnAwake()
		{
            IsInLobby = false;

            User.Information.mGameStartDay = -1;

            GameObject obj = GameObject.FindGameObjectWithTag("pk32");
            GameObject pki16 = GameObject.FindGameObjectWithTag("pki16");
            // When a tagged object is missing, Key32 or IV16 keeps its previous value; a name that
            // is not valid Base64 makes Convert.FromBase64String throw FormatException.
            if (obj != null)
            {
                Network.Secret.Key32 = Convert.FromBase64String(obj.name);
            }
            if (pki16 != null)
            {
                Network.Secret.IV16 = Convert.FromBase64String(pki16.name);
            }
            
            // The IsInitialized guard makes Initializer.Begin run once even when the title scene
            // is loaded again.
            if (!Initializer.IsInitialized)
				Initializer.Begin();

            if(TORROVEL.SingleMonoBehaviour<Http>.Instance != null)
                TORROVEL.SingleMonoBehaviour<Http>.Instance.ClearQueue();

            TORROVEL.SingleMonoBehaviour<Http>.Instance.SetSendErrActionDelegate(OnHttpErrorAction);

            InitXignCode();

            AndroidMgr.GetInstance().GCMInit();

            IManager<LogicManager>.Instance.PushGameLogic<Title.LogicTitle>(true);

            // A log is sent only when ETC_RGB4 is unsupported, and SendLogOnce keeps repeated
            // title visits from sending it again.
            bool useEtc = SystemInfo.SupportsTextureFormat(TextureFormat.ETC_RGB4);
            bool useDxt = SystemInfo.SupportsTextureFormat(TextureFormat.DXT5);
            if (!useEtc)
            {
                TORROVEL.SingleMonoBehaviour<Http>.Instance.SendLogOnce("SystemInfo", string.Format("Etc = {0}, Dxt ={1}", useEtc, useDxt));
            }
		}

		private void Start()
		{
			if (Debug.isDebugBuild)
			{
				UnityEngine.Debug.Log("Title Frame Start");
			}
            
            // This local variable named User hides the User namespace for the rest of the method,
            // so User.StaminaContainer below refers to the local object. Clearing is skipped when
            // GetInformation yields null.
            User.Information User = IManager<UserManager>.Instance.GetInformation();
            if (User != null)
            {
                User.StaminaContainer.Clear();
            }
            Sound.Player.BGM(Sound.E_Type.BGM_TITLE);
		}

		private void Update()
		{

		}

        /// <summary>
        /// Ignores msg and always returns the fixed frame name "TitleFrame".
        /// </summary>
        public static string OnHttpErrorAction(string msg)
        {
            return "TitleFrame";
        }
	}
}

/*
 * Sends client packets to the game server one at a time over HTTP and routes each reply to a
 * handler registered by URL. Send only appends to a queue; Update starts the queue head when
 * nothing is in flight, and the Run coroutine encrypts and posts it, then decrypts the reply and
 * checks its common header. Run then calls PacektQueue_SendComplate, which dequeues the packet and
 * hands the JSON to its handler, or PacektQueue_SendFailed, which reports the failure and for most
 * kinds empties the queue. Timeouts and transport errors instead leave the packet queued for a
 * retry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using fastJSON;
using Game.GUI;
using Game.User;
using TORROVEL;
using Share;
using Share.DB;
using UnityEngine;

namespace Game.Network
{
	public class Http : SingleMonoBehaviour<Http>
	{
		/// <summary>
		/// Seconds given to WWWRequest before a game packet counts as timed out; Run then allows
		/// about two more seconds of frames.
		/// </summary>
		public const float TIME_OUT = 7f;
        private const int MAX_COUNT = 2;
        // 요청 시간.
        private float m_time;

		// URL 기본 경로.
		private string m_urlBase = "http://192.168.0.24:10000";
        /// <summary>
        /// Maps a request URL to its reply handler; Run fails a reply whose URL is missing here,
        /// and PacektQueue_SendComplate dispatches the JSON through it.
        /// </summary>
        private Dictionary<string, ___IHttpReceiveAction> m_receiveList;

        private bool m_localMode;
        /// <summary>
        /// Written into any packet that has an AccountID property just before it is sent, and into
        /// debug log packets.
        /// </summary>
        private int m_accountID;
        /// <summary>
        /// Written into a packet's DBIndex property, but only when that packet also has an
        /// AccountID property.
        /// </summary>
        private int m_dbIndex;
		private GameObject m_httpObject;

        /// <summary>
        /// Pending packets in send order. The head stays in the list while in flight and leaves
        /// only through PacektQueue_SendComplate or ClearQueue, so a failed head blocks everything
        /// behind it until it is retried or the queue is cleared.
        /// </summary>
        private List<PacketQueueData> mSendPacketQueue = new List<PacketQueueData>();
        /// <summary>
        /// Extra headers sent with every game request; holds the Cookie from the /Login reply and
        /// is emptied whenever a /Login request starts.
        /// </summary>
        private Dictionary<string, string> m_RequestHeaders = new Dictionary<string, string>();


        /// <summary>
        /// Progress indicator created by Init; OnStart runs for sends that show progress, OnEnd
        /// when the queue is cleared, a send fails or the queue stays idle, and OnTimeOut drives
        /// retries.
        /// </summary>
        private IHttpProgress m_progress;

        /// <summary>
        /// The entry whose coroutine is running; null lets Update start the next head.
        /// PacektQueue_SendComplate ignores a reply while this is null, so a success reply arriving
        /// after ClearQueue is dropped.
        /// </summary>
        private PacketQueueData mCurrentPQData = null;
        /// <summary>
        /// Seconds the queue has been empty, accumulated in FixedUpdate and reset by Send and after
        /// each firing.
        /// </summary>
        float mDoubleClickIgnoreTime = 0f;

        /// <summary>
        /// Lifecycle of one entry: NONE when created, BEGIN and WWW_BEGIN in Run, WWW_END after the
        /// wait, then RECV_SUCCED or SEND_FAILD; Update turns SEND_FAILD into SEND_RETRY so the
        /// timeout hook runs once per failure.
        /// </summary>
        public enum PacektSendState
        {
            PSS_BEGIN,
            PSS_WWW_BEGIN,
            PSS_WWW_END,
            PSS_SEND_FAILD,
            PSS_SEND_RETRY,
            PSS_RECV_SUCCED,
            PSS_END,
            PSS_NONE,
        }

        /// <summary>
        /// Failure kinds handed to PacektQueue_SendFailed; SF_NONE is what GetBasePacketString
        /// returns when the reply decrypted and parsed.
        /// </summary>
        public enum eSendFailedMessageType
        {
            SF_GAME_CLOSE,

            SF_PACKET_PARSE_ERR,
            SF_SVR_CONNECTLOCK,

            SF_CANT_FIND_URL,
            SF_TIME_OUT,
            SF_VERSION_DIFF,
            SF_COOKIE_INVALID,
            SF_WWW_ERROR,
            SF_LOGIN_SESSION_ERROR,
            SF_PACKET_RESPONE_ERR,
            SF_SECRET_INVALID,
            SF_NONE,
        }

        /// <summary>
        /// Includes the in-flight packet, which stays in the queue until it finishes.
        /// </summary>
        public int GetCount()
        {
            return mSendPacketQueue.Count;
        }

        public string GetDetailData()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("=============================\n");
            for (int i = 0; i < mSendPacketQueue.Count; i++)
            {
                sb.AppendFormat("{0}  : SendState = {1}\n", mSendPacketQueue[i].m_packet.Url(), mSendPacketQueue[i].mRunState.ToString());

                if (mSendPacketQueue[i].m_requestGroup == null)
                {
                    sb.AppendFormat("reqGroup is NULL\n");
                }
                else
                {
                    sb.AppendFormat("reqGroup is TRUE\n");
                }
                sb.AppendFormat("=============================\n");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Creates the persistent object carrying Http, along with the receive table and progress
        /// object that Send, AddReceive and Run use, so it has to run first. Instance is read after
        /// AddComponent, by which point Unity has already run Awake.
        /// </summary>
        public static Http Init<ProgressType>()
            where ProgressType : IHttpProgress, new()
        {
            GameObject obj = new GameObject("HttpObject");
            Http http = obj.AddComponent<Http>();
            http.m_httpObject = obj;

            JSON.Parameters.UseExtensions = false;

            http.m_receiveList = new Dictionary<string, ___IHttpReceiveAction>();

            http.m_progress = new ProgressType();

            GameObject.DontDestroyOnLoad(Instance.m_httpObject);

            return http;
        }

        public static void Final()
        {
            if (Instance == null)
            {
                return;
            }

            Instance.ClearQueue();

            GameObject.Destroy(Instance.m_httpObject);
        }

        public string URLBase
        {
            get { return m_urlBase; }
            set { m_urlBase = value; }
        }

        public bool isLocalMode
        {
            get { return m_localMode; }
            set { m_localMode = value; }
        }

        public int AccountID
        {
            get { return m_accountID; }
            set { m_accountID = value; }
        }

        public int DBIndex
        {
            get { return m_dbIndex; }
            set { m_dbIndex = value; }
        }

        private void Awake()
        {
            CreateInstance(this);
        }

        static bool IsShowErrBox = false;
        /// <summary>
        /// Finishes the in-flight packet: removes it from the queue and clears mCurrentPQData so
        /// Update can start the next one, then dispatches the JSON to the URL's handler. An empty
        /// JSON string runs no handler and tells the group the packet failed.
        /// </summary>
        void PacektQueue_SendComplate(Share.Packet.ICtoSPacket packet, Share.Packet.IStoCPacket stoc_packet, NetworkRequestGroup requestGroup, string jsonStr)
        {
            if (mCurrentPQData == null)
            {
                return;
            }

            mSendPacketQueue.Remove(mCurrentPQData);
            mCurrentPQData = null;

            bool isCompleteRequest = false;

            if ((jsonStr == null) ||
                (jsonStr.Length == 0))
            {
                if (requestGroup != null)
                {
                    requestGroup.SetFinished(packet, false);
                }
                return;
            }

            try
            {
                // Every successful reply's header achievement list goes to the achievement store
                // before the URL-specific handler runs.
                IManager<UserManager>.Instance.GetAchievement().SetAchievementData(stoc_packet.achieveList);

                m_receiveList[packet.Url()].Process(jsonStr);

                if (requestGroup != null)
                {
                    isCompleteRequest = true;
                    requestGroup.SetFinished(packet, true);
                }
            }
            catch (Exception ex)
            {
                string errMsg = ex.ToString();
                // Handler exceptions are reported to the server under the packet's URL as well as
                // logged.
                SendLog(packet.Url(), errMsg);
                Debug.LogError("errmsg : " + errMsg);

                if (requestGroup != null)
                {
                    // Keeps a group already told success from also being told failure when the
                    // exception comes after SetFinished(true).
                    if (isCompleteRequest == false)
                    {
                        requestGroup.SetFinished(packet, false);
                    }
                }
            }
            
        }

        public void test()
        {
            try
            {
                System.Net.WebClient wc = new System.Net.WebClient();

                string filepath = Application.dataPath + "/../test.txt";

                System.IO.StreamReader read = new System.IO.StreamReader(filepath);
                string str = read.ReadToEnd();

                for(int i = 0;i<100000;i++)
                {
                    Share.Packet.UserInfo userInfo = GameUtil.JsonDeserialize<Share.Packet.UserInfo>(str);
                }

            }
            catch (System.Net.WebException e)
            {
                Debug.LogError("ex : " + e);
            }

        }

        /// <summary>
        /// Drops every pending packet and forgets the in-flight one; its coroutine still finishes,
        /// but a later success reply for it is ignored.
        /// </summary>
        public void ClearQueue()
        {
            mSendPacketQueue.Clear();
            mCurrentPQData = null;
            if (m_progress != null)
            {
                m_progress.OnEnd();
            }
        }

        /// <summary>
        /// Reports a failed exchange by kind. Each branch tells a request group the packet failed;
        /// most also clear the whole queue and show a message, while SF_TIME_OUT and SF_WWW_ERROR
        /// leave the packet at the head in the SEND_FAILD state that Update uses to start a retry.
        /// </summary>
        void PacektQueue_SendFailed(Share.Packet.ICtoSPacket packet, Share.Packet.IStoCPacket Basepacket, NetworkRequestGroup requestGroup, eSendFailedMessageType t)
        {
            if (m_progress != null)
            {
                m_progress.OnEnd();
            }

            // Shared OK action for the two single-instance error boxes: clears the flag and
            // returns to the title scene.
            System.Action ErrReturnAct = () =>
            {
                IsShowErrBox = false;
                SceneManager.Instance.ChangeScene(E_Scene.Title, true);
            };

            if (t == eSendFailedMessageType.SF_PACKET_PARSE_ERR)
            {
                string err = string.Empty;
                if (Share.Packet.Url_ErrID.mUrlID.ContainsKey(packet.Url()))
                {
                    int errCode = Share.Packet.Url_ErrID.mUrlID[packet.Url()];
                    err = string.Format("오류번호[{0}]", errCode);
                }
                else
                {
                    err = packet.Url().Replace("/", ".");
                    err = err.Remove(0);
                }

                if (requestGroup != null)
                {
                    requestGroup.SetFinished(packet, false);
                }

                ClearQueue();
                RecvErrorProcess.ErrorDialog("Packet Parse Error!!\n" + err);
                UnityEngine.Debug.LogError("Packet Parse Error = " + packet.Url());
            }
            else if(t == eSendFailedMessageType.SF_SVR_CONNECTLOCK)
            {
                string err = string.Empty;
                // Without a parsed header a fixed maintenance message is shown; otherwise the
                // server's URL-escaped message is decoded and shown.
                if (Basepacket == null)
                {
                    err = "서버를 점검 중입니다.";
                }
                else
                {
                    err = UnityEngine.WWW.UnEscapeURL(Basepacket.ServerMsg);
                }

                if (requestGroup != null)
                {
                    requestGroup.SetFinished(packet, false);
                }

                ClearQueue();
                RecvErrorProcess.ErrorDialog(err);
            }
            else if (t == eSendFailedMessageType.SF_CANT_FIND_URL)
            {
                UnityEngine.Debug.LogError("Cant find Url page = " + packet.Url());
                // An empty string makes PacektQueue_SendComplate remove the packet from the queue
                // and mark the group failed without running a handler.
                PacektQueue_SendComplate(packet, Basepacket, requestGroup, string.Empty);

                if (requestGroup != null)
                {
                    requestGroup.SetFinished(packet, false);
                }
            }
            else if (t == eSendFailedMessageType.SF_TIME_OUT)
            {
                // The queue is not cleared here: the packet stays at the head for the retry
                // started from Update.
                if (requestGroup != null)
                {
                    requestGroup.SetFinished(packet, false);
                }
            }
            else if (t == eSendFailedMessageType.SF_VERSION_DIFF)
            {
                if (requestGroup != null)
                {
                    requestGroup.SetFinished(packet, false);
                }

                // Basepacket is non-null here because Run reports SF_VERSION_DIFF only after a
                // successful header parse; confirming the message quits the application.
                string sVersion = Basepacket.Version;
                string cVersion = AssetManager.Instance.GetHeader().GetOldVersionName();
                ClearQueue();

                MessageBox.ShowOK(string.Format("클라이언트와 서버의 버전이 같지 않습니다.\n C[{0}]:S[{1}]\n 종료후 다시 시도해주세요.", cVersion, sVersion), () => { Application.Quit(); });
            }
            else if(t == eSendFailedMessageType.SF_COOKIE_INVALID)
            {
                if (requestGroup != null)
                {
                    requestGroup.SetFinished(packet, false);
                }

                ClearQueue();
                RecvErrorProcess.ErrorDialog("COOKIE값이 유효하지 않습니다.\n 종료후 다시 시도해주세요.");
            }
            else if(t == eSendFailedMessageType.SF_WWW_ERROR)
            {
                if (requestGroup != null)
                {
                    requestGroup.SetFinished(packet, false);
                }
            }
            else if(t == eSendFailedMessageType.SF_LOGIN_SESSION_ERROR)
            {
                if (requestGroup != null)
                {
                    requestGroup.SetFinished(packet, false);
                }

                ClearQueue();
                RecvErrorProcess.ErrorDialog(string.Format("세션값이 맞지 않습니다.\n 종료후 다시 시도해주세요."));
            }
            else if(t == eSendFailedMessageType.SF_PACKET_RESPONE_ERR)
            {
                if (requestGroup != null)
                {
                    requestGroup.SetFinished(packet, false);
                }
                ClearQueue();

                // IsShowErrBox is static, so only one such box appears until its OK action clears
                // the flag, even if several packets fail.
                if (IsShowErrBox == false)
                {
                    MessageBox.ShowError(string.Format("네트워크 통신상태가 불안합니다.(Respone)\n 종료후 다시 시도해주세요."), ErrReturnAct);
                }
                IsShowErrBox = true;
                UnityEngine.Debug.LogError("Packet Respone Error = " + packet.Url());
            }
            else if(t == eSendFailedMessageType.SF_SECRET_INVALID)
            {
                if (requestGroup != null)
                {
                    requestGroup.SetFinished(packet, false);
                }

                ClearQueue();

                if (IsShowErrBox == false)
                {
                    MessageBox.ShowError(string.Format("네트워크 인증을 할수없습니다.\n 종료후 다시 시도해주세요."), ErrReturnAct);
                }
                IsShowErrBox = true;

                UnityEngine.Debug.LogError("Packet Secret Invalid = " + packet.Url());
            }
        }

        /// <summary>
        /// Each frame either hands a failed in-flight packet to OnTimeOut, with the error delegate
        /// and its timeout flag, or tries to start the next queued packet. Switching to
        /// PSS_SEND_RETRY first makes the hook run once per failure; nothing is resent until
        /// SendReTry or ClearQueue clears mCurrentPQData.
        /// </summary>
        private void Update()
        {
            if (mCurrentPQData != null && mCurrentPQData.mRunState == PacektSendState.PSS_SEND_FAILD)
            {
                mCurrentPQData.mRunState = PacektSendState.PSS_SEND_RETRY;

                UnityEngine.Debug.Log("ReTry SendPacket in UpdateProcess!!");
                m_progress.OnTimeOut(mCurrentPQData.m_packet, string.Empty, mSendErrAction, mCurrentPQData.m_requestGroup, mCurrentPQData.m_bTimeOut);
                
                return;
            }
            ProcessSendQueueData();
        }

        /// <summary>
        /// Starts the head only when nothing is in flight, so at most one request runs at a time.
        /// </summary>
        void ProcessSendQueueData()
        {
            if (mSendPacketQueue.Count == 0)
            {
                return;
            }

            if (mCurrentPQData != null)
            {
                return;
            }

            PacketQueueData d = mSendPacketQueue[0];

            SendQueueData(d.m_packet, d.m_isShowProgress, d.m_requestGroup, d);

            // Setting this after StartCoroutine is in time because Run yields once before it can
            // report any result.
            mCurrentPQData = d;
        }

        /// <summary>
        /// While the queue is empty, ends the progress indicator each time 0.5 seconds accumulate,
        /// then restarts the count; with a 0.02 s fixed step that is every 25 steps.
        /// </summary>
        private void FixedUpdate()
        {
            // 큐에 보낼 수 있는 패킷이 없다면.
            if (mSendPacketQueue.Count != 0)
            {
                return;
            }

            //QUEUE을 보냈는데 바로 클리어 되는 경우가 발생함.
            //웹에 따라서 클리어 되는것 으로 보임.
            //임시로 체크하여 클리어 되도록 유도함.
            mDoubleClickIgnoreTime += Time.deltaTime;
            if (mDoubleClickIgnoreTime < 0.5f)
            {
                return;
            }

            mDoubleClickIgnoreTime = 0.0f;
            if (m_progress != null)
            {
                m_progress.OnEnd();
            }
        }

        /// <summary>
        /// Queues each packet in the group's Requests, tied back to the group so its outcome is
        /// reported through SetFinished.
        /// </summary>
        public void Send(NetworkRequestGroup requestGroup, bool isShowProgress = true)
        {
            foreach (var item in requestGroup.Requests)
            {
                Send(item.Key, isShowProgress, requestGroup);
            }
        }

        public class PacketQueueData
        {
            public Share.Packet.ICtoSPacket m_packet;
            public NetworkRequestGroup m_requestGroup;
            public bool m_bTimeOut;
            public float mCurrentProcessTime;
            /// <summary>
            /// Process-wide serial counter; Send increments it before use, so the first packet gets
            /// 10001, and a retry keeps its entry's serial.
            /// </summary>
            public static uint IncreaseSnNumberID = 10000;

            public bool m_isShowProgress = true;
            public PacektSendState mRunState = PacektSendState.PSS_NONE;
            public uint mSnNumber = 10000;


            public PacketQueueData(Share.Packet.ICtoSPacket packet, bool isShowProgress, NetworkRequestGroup requestGroup, uint SnNumber)
            {
                m_packet = packet;
                m_isShowProgress = isShowProgress;
                m_requestGroup = requestGroup;
                mCurrentProcessTime = 0.0f;
                m_bTimeOut = false;
                mSnNumber = SnNumber;
                mRunState = PacektSendState.PSS_NONE;
            }

            public void Clear()
            {
                m_packet = null;
                m_requestGroup = null;
            }

        }
        /// <summary>
        /// Sends each PacketID at most once while PlayerPrefs keeps the key: the message is stored
        /// under that key, and an existing key stops the send.
        /// </summary>
        public void SendLogOnce(string PacketID, string logMsg)
        {
            if (logMsg == null)
            {
                return;
            }

            if (logMsg.Length == 0)
            {
                return;
            }

            if (UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable)
            {
                return;
            }

            //동일한 로그는 한번만 보낸다
            if (PlayerPrefs.HasKey(PacketID) == true)
            {
                return;
            }
            PlayerPrefs.SetString(PacketID, logMsg);
            SendLog(PacketID, logMsg);
        }

        public class PacketDebugData
        {
            public PacketDebugData(string pkID, string msg)
            {
                PacketID = pkID;
                logMsg = msg;
            }

            public string PacketID;
            public string logMsg;
        }

        /// <summary>
        /// Posts an error report tagged with a packet ID; it does nothing for an empty message, no
        /// network, or before the user and asset managers and user information exist. The report
        /// runs on its own coroutine, outside the packet queue.
        /// </summary>
        public void SendLog(string PacketID, string logMsg)
        {
            if (logMsg == null)
            {
                return;
            }

            if (logMsg.Length == 0)
            {
                return;
            }

            if (UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable)
            {
                return;
            }

            if (IManager<UserManager>.Instance == null)
            {
                return;
            }

            var info = IManager<UserManager>.Instance.Get<Game.User.Information>();
            if (info == null)
            {
                return;
            }

            if (IManager<AssetManager>.Instance == null)
            {
                return;
            }

            Share.Packet.CtoS.DebugLog packet = new Share.Packet.CtoS.DebugLog();
            packet.AccountID = m_accountID;
            packet.PacketID = PacketID;

            if (IManager<AssetManager>.Instance.GetHeader() == null)
            {
                packet.ClientVer = string.Empty;
            }
            else
            {
                packet.ClientVer = IManager<AssetManager>.Instance.GetHeader().VersionName;
            }
            
            packet.DeviceName = UnityEngine.SystemInfo.deviceModel;
            packet.OsVer = GetSDKLevel();
            packet.ErrMessage = logMsg;

            StartCoroutine(RunSendLog(packet));
        }

        public string GetSDKLevel()
        {
            return SystemInfo.operatingSystem;
        }

        /// <summary>
        /// Posts the debug log as plain UTF-8 JSON, without the encryption game packets get, with a
        /// 5-second timeout and a short grace period; the response is only logged.
        /// </summary>
        IEnumerator RunSendLog(Share.Packet.CtoS.DebugLog packet)
        {
            var url = m_urlBase + packet.Url();
            var secretData = GameUtil.JsonSerialize(packet);

            var data = System.Text.Encoding.UTF8.GetBytes(secretData);

            float TimeOutValue = 5.0f;
            WWW www = new WWW(url, data);

            WWWRequest wwwReq = new WWWRequest(www, TimeOutValue);
            yield return StartCoroutine(wwwReq);

            // Example: if WWWRequest gave up at 5 seconds, (5 - 5) + 1 leaves one more second for
            // the WWW to finish.
            TimeOutValue = (wwwReq.GetRequestDuration() - 5.0f) + 1.0f;
            while (wwwReq.isDone == false)
            {
                TimeOutValue -= UnityEngine.Time.deltaTime;
                if (TimeOutValue <= 0.0f)
                {
                    break;
                }

                yield return null;
            }

            UnityEngine.Debug.Log("SendLog Data : " + www.text);
            UnityEngine.Debug.Log("SendLog Err : " + www.error);

            if (www != null)
            {
                www.Dispose();
            }
            www = null;

            if (wwwReq != null)
            {
                wwwReq = null;
            }
        }

        /// <summary>
        /// Replaces the queue head with a fresh entry that keeps the in-flight serial, restarts
        /// progress if asked, and clears mCurrentPQData so the next Update sends it again. A
        /// missing or different in-flight packet shows a message that quits the application.
        /// </summary>
        public void SendReTry(Share.Packet.ICtoSPacket packet, bool isShowProgress, NetworkRequestGroup requestGroup)
        {
            if (mCurrentPQData == null)
            {
                UnityEngine.Debug.LogError("SendReTry Error mCurrentPQData is NULL");
                MessageBox.ShowOK("네트워크상태가 불안정합니다.\n.", () => { Application.Quit(); });
                return;
            }

            if (mCurrentPQData.m_packet != packet)
            {
                UnityEngine.Debug.LogError("SendReTry Error mCurrentPQData.m_packet is NULL");
                MessageBox.ShowOK("네트워크상태가 불안정합니다.\n.", () => { Application.Quit(); });
                return;
            }

            if((mSendPacketQueue.Count != 0) && (mSendPacketQueue[0].m_packet != packet))
            {
                UnityEngine.Debug.LogError("SendReTry Error mCurrentPQData is not equal! to Retry packet!");
            }

            if (mCurrentPQData.mRunState != PacektSendState.PSS_SEND_RETRY)
            {
                UnityEngine.Debug.LogError("SendReTry Error mCurrentPQData state is not PSS_SEND_RETRY!");
            }

            mSendPacketQueue[0] = new PacketQueueData(packet, isShowProgress, requestGroup, mCurrentPQData.mSnNumber);
            if (isShowProgress == true)
            {
                m_progress.OnStart();
            }
            mCurrentPQData = null;
        }

        /// <summary>
        /// Uses reflection to set AccountID and DBIndex on whatever packet type has them, then
        /// starts Run.
        /// </summary>
        void SendQueueData(Share.Packet.ICtoSPacket packet, bool isShowProgress, NetworkRequestGroup requestGroup, PacketQueueData d)
        {
            Type t = packet.GetType();
            System.Reflection.PropertyInfo p = t.GetProperty("AccountID");
            if (p != null)
            {
                p.SetValue(packet, m_accountID, null);
                p = t.GetProperty("DBIndex");
                if (p != null)
                {
                    p.SetValue(packet, m_dbIndex, null);
                }
            }

            StartCoroutine(Run(packet, isShowProgress, requestGroup, d));
        }

        /// <summary>
        /// Passed to the progress object's OnTimeOut on every retry; set by
        /// SetSendErrActionDelegate.
        /// </summary>
        private Func<string, string> mSendErrAction = null;
        /// <summary>
        /// Only appends to the queue with a new serial; Update starts the request later. Resetting
        /// the idle timer keeps FixedUpdate from ending the progress indicator just started.
        /// </summary>
        public void Send(Share.Packet.ICtoSPacket packet, bool isShowProgress = true, NetworkRequestGroup requestGroup = null)
        {            
            if (isShowProgress == true)
            {
                m_progress.OnStart();
            }

            mDoubleClickIgnoreTime = 0.0f;
            PacketQueueData.IncreaseSnNumberID++;
            mSendPacketQueue.Add(new PacketQueueData(packet, isShowProgress, requestGroup, PacketQueueData.IncreaseSnNumberID));
        }

        /// <summary>
        /// Sending /Login drops any stored cookie so the new login starts without one; sending
        /// /User/Info records the local time as the login time.
        /// </summary>
        void ClearRequestHeader(string requestURL)
        {
            switch (requestURL)
            {
                case "/Login":
                    m_RequestHeaders.Clear();
                    break;
                case "/User/Info":
                    SynchronizationTime.LoginTime = DateTime.Now;
                    break;
            }
        }

        /// <summary>
        /// Returns 1 when the reply version matches the client's old version name, 0 when it
        /// differs, and -1 without an asset header; Run rejects only on 0, so a missing header lets
        /// the reply through.
        /// </summary>
        int IsPacketEqualVersion(string pktVersion)
        {
            if(AssetManager.Instance == null)
            {
                return -1;
            }

            if(AssetManager.Instance.GetHeader()==null)
            {
                return -1;
            }

            string s = AssetManager.Instance.GetHeader().GetOldVersionName();
            if(s != pktVersion)
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Reads only the common reply fields by parsing the JSON as ServerError; a JSON error
        /// yields null, which the caller treats as a parse error.
        /// </summary>
        Share.Packet.IStoCPacket ProcessHeaderParsing(string jsonString)
        {
            Share.Packet.IStoCPacket recvPacket = null;
            try
            {
                recvPacket = GameUtil.JsonDeserialize<Share.Packet.ServerError>(jsonString);
            }
            catch(Exception)
            {
                return null;
            }

            return recvPacket;
        }

        bool IsWWWError(WWW www)
        {
            try
            {
                if (www == null)
                {
                    return true;
                }

                if (www.error == null)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return true;
            }
            return true;
        }

        /// <summary>
        /// Only the /Login reply sets the cookie; an absent or empty SET-COOKIE header stores
        /// nothing.
        /// </summary>
        void SetCookie(WWW www, ref Share.Packet.ICtoSPacket packet)
        {
            if(packet.Url() != "/Login")
            {
                return;
            }

            string cookie;
            www.responseHeaders.TryGetValue("SET-COOKIE", out cookie);
            if (!string.IsNullOrEmpty(cookie))
            {
                m_RequestHeaders["Cookie"] = cookie;
            }
        }

        /// <summary>
        /// Turns the raw reply into JSON and header: an empty body is a response error, a failed
        /// decrypt or header parse is a parse error, and SF_NONE means both out parameters are
        /// filled.
        /// </summary>
        eSendFailedMessageType GetBasePacketString(WWW www, ref string jsonString, ref Share.Packet.IStoCPacket Basepacket)
        {
            if((www.text == null) || (www.text.Length == 0))
            {
                return eSendFailedMessageType.SF_PACKET_RESPONE_ERR;
            }

            jsonString = www.text;
            jsonString = Const_Secret.SecetDecrypt(jsonString, Secret.Key32, Secret.IV16);

            if((jsonString == null) || (jsonString.Length == 0))
            {
                return eSendFailedMessageType.SF_PACKET_PARSE_ERR;
            }

            Basepacket = ProcessHeaderParsing(jsonString);
            if(Basepacket == null)
            {
               return eSendFailedMessageType.SF_PACKET_PARSE_ERR;
            }

            return eSendFailedMessageType.SF_NONE;
        }

        /// <summary>
        /// Runs one queued request and reports it through exactly one of PacektQueue_SendComplate
        /// or PacektQueue_SendFailed; the state it writes into d is what Update watches for
        /// failures.
        /// </summary>
        IEnumerator Run(Share.Packet.ICtoSPacket packet, bool isShowProgress, NetworkRequestGroup requestGroup, PacketQueueData d)
        {
            d.mRunState = PacektSendState.PSS_BEGIN;

            ClearRequestHeader(packet.Url());
            
            var url = m_urlBase + packet.Url();

            //중복패킷 체크를 위해 도입.
            packet.SerialNo = d.mSnNumber;

            var secretData = GameUtil.JsonSerialize(packet);
            
            yield return null;

            if((Secret.Key32 == null) || (Secret.IV16 == null))
            {
                PacektQueue_SendFailed(packet, null, requestGroup, eSendFailedMessageType.SF_SECRET_INVALID);
                yield break;
            }

            secretData = Const_Secret.SecetEncrypt(secretData, Secret.Key32, Secret.IV16);
            
            var data = System.Text.Encoding.UTF8.GetBytes(secretData);

            d.mRunState = PacektSendState.PSS_WWW_BEGIN;

            WWW www = new WWW(url, data, m_RequestHeaders);

            WWWRequest wwwReq = new WWWRequest(www, TIME_OUT);
            yield return StartCoroutine(wwwReq);

            bool bTimeOut = wwwReq.IsTimeOut();
            // Grace after WWWRequest returns: for a request that ran the full 7 seconds, (7 - 7) +
            // 2 gives 2 more seconds of frames before it counts as a timeout.
            float TimeOutValue = (wwwReq.GetRequestDuration() - TIME_OUT) + 2.0f;

            while (www.isDone == false)
            {
                TimeOutValue -= UnityEngine.Time.deltaTime;
                if (TimeOutValue <= 0.0f)
                {
                    bTimeOut = true;
                    break;
                }

                yield return null;
            }

            d.mRunState = PacektSendState.PSS_WWW_END;

            d.mCurrentProcessTime = wwwReq.GetRequestDuration();
            
            bool bWWWError = IsWWWError(www);

            string jsonString = string.Empty;
            Share.Packet.IStoCPacket Basepacket = null;

            // Header checks run in order: maintenance lock, session error, unregistered URL,
            // version mismatch; only a reply passing all of them reaches the handler.
            if ((bWWWError == false) && (bTimeOut == false))
            {
                d.mRunState = PacektSendState.PSS_RECV_SUCCED;

                SetCookie(www, ref packet);

                eSendFailedMessageType RetJson = GetBasePacketString(www, ref jsonString, ref Basepacket);
                if(RetJson != eSendFailedMessageType.SF_NONE)
                {
                    PacektQueue_SendFailed(packet, Basepacket, requestGroup, RetJson);
                }
                else if(Basepacket.ErrorCode == E_ErrorCode.E_Request_ConnectLock)
                {
                    PacektQueue_SendFailed(packet, Basepacket, requestGroup, Http.eSendFailedMessageType.SF_SVR_CONNECTLOCK);
                }
                else if (Basepacket.ErrorCode == E_ErrorCode.E_Login_Session_Error)
                {
                    PacektQueue_SendFailed(packet, Basepacket, requestGroup, Http.eSendFailedMessageType.SF_LOGIN_SESSION_ERROR);
                }
                else if (m_receiveList.ContainsKey(packet.Url()) == false)
                {
                    PacektQueue_SendFailed(packet, Basepacket, requestGroup, Http.eSendFailedMessageType.SF_CANT_FIND_URL);
                }
                else if(IsPacketEqualVersion(Basepacket.Version) == 0)
                {
                    PacektQueue_SendFailed(packet, Basepacket, requestGroup, Http.eSendFailedMessageType.SF_VERSION_DIFF);
                }
                else
                {
                    PacektQueue_SendComplate(packet, Basepacket, requestGroup, jsonString);
                }
            }
            else
            {
                d.mRunState = PacektSendState.PSS_SEND_FAILD;
                d.m_bTimeOut = bTimeOut;

                if (bTimeOut == true)
                {
                    PacektQueue_SendFailed(packet, null, requestGroup, eSendFailedMessageType.SF_TIME_OUT);
                }
                else
                {
                    PacektQueue_SendFailed(packet, null, requestGroup, eSendFailedMessageType.SF_WWW_ERROR);
                }
                Debug.Log("Error page1 = " + www.text);

                Debug.Log("WWW Error = " + www.error);
            }

            if (www != null)
            {
                www.Dispose();
            }
            www = null;
        }

        /// <summary>
        /// Adds the receiver as a component on the Http object and lets it register its URLs.
        /// </summary>
        public void AddReceive<Type>()
        where Type : IHttpReceive
		{
			m_httpObject.AddComponent<Type>().OnRegist(this);
		}

        public void AddReceive<Type>(string urlCollection, Action<Type> receive)
        {
            if (m_receiveList.ContainsKey(urlCollection))
            {
                return;
            }

            var t = new ___HttpReceiveAction<Type>();
            t.Callback = receive;
            m_receiveList.Add(urlCollection, t);
        }

        /// <summary>
        /// Replaces the whole base URL; later requests append the packet path to it.
        /// </summary>
        public void SetIpPort(string ip, string port)
        {
            m_urlBase = "http://" + ip + ":" + port;
        }

        public void SetSendErrActionDelegate(Func<string, string> action)
        {
            mSendErrAction = action;
        }

        /// <summary>
        /// Adds a parameterless UI callback to an already registered URL; the cast needs T to match
        /// the type that URL was registered with. Removing before adding keeps one subscription
        /// when the same delegate is added twice.
        /// </summary>
        public void AddReceiveForUI<T>(string urlCollection, Action receive)
        {
            if (!m_receiveList.ContainsKey(urlCollection))
            {
                Debug.LogError("not found url : " + urlCollection);
                return;
            }

            var p = m_receiveList[urlCollection] as ___HttpReceiveAction<T>;
            if(p.CallbackUI == null)
            {
                p.CallbackUI = receive;
            }
            else
            {
                p.CallbackUI -= receive;
                p.CallbackUI += receive;
            }
        }

        public void RemoveReceiveForUI(string urlCollection, Action receive)
        {
            if (!m_receiveList.ContainsKey(urlCollection))
            {
                return;
            }

            var p = m_receiveList[urlCollection] as ___IHttpReceiveAction;
            if(p.CallbackUI == null)
            {
                return;
            }

            p.CallbackUI -= receive;
        }

        public T GetReceivePakcet<T>(string urlCollection)
        {
            var p = m_receiveList[urlCollection] as ___HttpReceiveAction<T>;
            return p.CurrentPacket;
        }

        /// <summary>
        /// Queues a default-constructed packet with the progress indicator shown and no request
        /// group.
        /// </summary>
        public void SendPacket<T>()
            where T : Share.Packet.ICtoSPacket, new()
        {
            T packet = new T();
            Send(packet, true, null);
        }
    }
}

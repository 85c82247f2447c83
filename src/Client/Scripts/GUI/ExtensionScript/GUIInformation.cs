/*
 * Runs the lobby header: the user figures (rank, name, money, carat, friend points, experience,
 * stamina), the main or sub scene part with its title, the icon showing which resource the stamina
 * label tracks, a per-second recovery countdown and the unread-mail mark. OnBegin hooks the Set*
 * methods onto the user Information object as change callbacks so each figure redraws itself, and
 * OnEnd unhooks them. The packet handlers registered in Start refresh the mail mark or the main
 * info after successful server replies. ShowSceneInfo(int) maps a logic state to a scene string
 * through GetLogicStateToSceneStringIndex, which may also switch the icon state that SetStamina
 * reads from m_nIconState.
 */
using System.Collections;

using UnityEngine;

using Share;
using Game.User;
using Game.Table;
using Game.SceneUtility;
using Game.Network;
using E_LogicState = LogicState;

namespace Game.Lobby
{
     public class GUIInformation : GameGUIIElement
    {
         /// <summary>
         /// The values double as positions in EXT_IconList: SetIconState activates the icon whose
         /// index equals the state, so STAMINA is element 0 and COLLECT element 3, and None matches
         /// no element.
         /// </summary>
         public enum E_IconState
         {
             None = -1,

             ICONSTATE_STAMINA,
             ICONSTATE_INFINITY,
             ICONSTATE_PVP,
             ICONSTATE_COLLECT,
         };

         /// <summary>
         /// Indices into EXT_ScenePart; ShowSceneInfo(int) indexes that array with both values
         /// directly, so it needs at least two entries.
         /// </summary>
         public enum E_Scene_Part
         {
             SCENE_PART_MAIN = 0,
             SCENE_PART_SUB = 1,
         }

        /// <summary>
        /// Positive values are GameText ids shown as the scene title. The negative main value
        /// selects the main part with the stamina display instead, and 0 is what
        /// GetLogicStateToSceneStringIndex returns for states with no header change.
        /// </summary>
        public enum E_SceneString
        {
            SCENESTRING_MAIN = -1,  //main lobby, team update alert
            SCENESTRING_MARKET = 248,   	

            SCENESTRING_SKILLUP = 705,
            SCENESTRING_FRIEND = 70082,
            SCENESTRING_MAIL = 70083,
            SCENESTRING_DAYLYDUN = 70237,    

            SCENESTRING_DGVICE=30000001,     	
            SCENESTRING_DG_CHANGE=30000002,	
            SCENESTRING_DG_SELL=30000003,		
            SCENESTRING_DG_SET=30000004,		
            SCENESTRING_DG_DECOMP=30000005,	
            SCENESTRING_DG_BATCH=30000006,	
            SCENESTRING_DG_DETAILINFO=30000007,

            SCENESTRING_DG_POWERUP=30000008,	
            SCENESTRING_DG_EVOL=30000009,	
            SCENESTRING_DG_COMPOSE=30000010,	
            SCENESTRING_DG_FAVOR=30000011,	

            SCENESTRING_ACHIEVE=30000012,    	

            SCENESTRING_COLLECT=30000013,   

            SCENESTRING_PVP=30000014,	
            SCENESTRING_BATTLEREADY=30000015,
        
            SCENESTRING_INFINITY=30000016,
            SCENESTRING_INFINITY_SET=30000017,	
            SCENESTRING_INFINITY_MARKET=30000018,

            SCENESTRING_EVENTDUN=30000019,    	
            SCENESTRING_EASY=30000020,	
            SCENESTRING_NORMAL=30000021,	
            SCENESTRING_DIFFICULT=30000022,  

            SCENESTRING_SPECIALDUNGEON = 30000031,
        }

        /// <summary>
        /// Shown in place of the number when stage stamina exceeds STAMINA_MAX.
        /// </summary>
        private const string STAMINA_MAX_STRING = "999+";
        private const int STAMINA_MAX = 999;
        
        public GameObject EXT_UserInfo;
        /// <summary>
        /// EXT_ScenePart holds the header parts indexed by E_Scene_Part; EXT_IconList holds one
        /// icon per E_IconState value.
        /// </summary>
        public GameObject[] EXT_ScenePart;
        public GameObject[] EXT_IconList;

        public UILabel EXT_Rank;
        public UILabel EXT_NickName;
        public UILabel EXT_Money;
        public UILabel EXT_Stamina_Current;
        public UILabel EXT_StaminaTime; 
        public UILabel EXT_Cash;
        public UILabel EXT_FriendPoint;
        public UIProgressBar EXT_ExpBar;
        public UILabel EXT_EXPLabel;
        public UILabel EXT_Honor;

        public UISprite EXT_NoticeBg;
        public UILabel EXT_NoticeLabel;

        public UISprite EXT_ExcMail;

        public UIButton EXT_Leaderboard;

        public UILabel EXT_SceneTitle;
        public GameObject EXT_StaminaBtn;

        /// <summary>
        /// Which resource the stamina label currently shows; written only by SetIconState and read
        /// by SetStamina to decide what to draw.
        /// </summary>
        private int m_nIconState = (int)E_IconState.None;

        public UILabel EXT_RollingMsg;

        public GUIInformation()
        {
            GUIOffSet = Vector3.zero;
        }

        /// <summary>
        /// Each handler runs when its server packet arrives; the three mail and reward replies all
        /// end in RefreshMailExcMark.
        /// </summary>
        void Start()
        {
            this.AddPacketReceiveEvent<Share.Packet.StoC.MailReceive>("/Mail/MailReceive", OnMailReceive);
            this.AddPacketReceiveEvent<Share.Packet.StoC.ChangeEventReward>("/Market/ChangeEventReward", OnChangeEventReward);

            this.AddPacketReceiveEvent<Share.Packet.StoC.TeamUseSelect>("/Team/UseSelect", OnTeamUseSelect);

            this.AddPacketReceiveEvent<Share.Packet.StoC.MailList>("/Mail/MailList", OnMailList);

            this.AddPacketReceiveEvent<Share.Packet.StoC.FriendGetList>("/Friend/GetList", OnFriendGetList);
        }

        void OnMailList()
        {
            var receiveData = TORROVEL.SingleMonoBehaviour<Http>.Instance.GetReceivePakcet<Share.Packet.StoC.MailList>("/Mail/MailList");

            // Missing packets and non-zero error codes are ignored, which leaves the mark
            // unchanged; the next two handlers follow the same rule.
            if (receiveData == null || (int)receiveData.ErrorCode != 0)
            {
               return;
            }

            RefreshMailExcMark();
        }

        void OnMailReceive()
        {
            var receiveData = TORROVEL.SingleMonoBehaviour<Http>.Instance.GetReceivePakcet<Share.Packet.StoC.MailReceive>("/Mail/MailReceive");

            if (receiveData == null || (int)receiveData.ErrorCode != 0)
            {
                return;
            }

            RefreshMailExcMark();
        }

        void OnChangeEventReward()
        {
            var receiveData = TORROVEL.SingleMonoBehaviour<Http>.Instance.GetReceivePakcet<Share.Packet.StoC.ChangeEventReward>("/Market/ChangeEventReward");

            if (receiveData == null || (int)receiveData.ErrorCode != 0)
            {
                return;
            }

            RefreshMailExcMark();
        }

        void OnTeamUseSelect()
        {
            var receiveData = TORROVEL.SingleMonoBehaviour<Http>.Instance.GetReceivePakcet<Share.Packet.StoC.TeamUseSelect>("/Team/UseSelect");

            if (receiveData == null || (int)receiveData.ErrorCode != 0)
            {
                return;
            }

            UpdateMainInfo();
        }

        public void UpdateMainInfo()
        {
            SetMainInfo();
        }

        void OnFriendGetList()
        {
            var receiveData = CheckDefaultPacket<Share.Packet.StoC.FriendGetList>("/Friend/GetList");

            if (null == receiveData)
                return;

            // The friend screen opens from this reply only while the current logic is the main
            // lobby, so a list fetched from another screen does not push it.
            if(IManager<LogicManager>.Instance.GetCurrentLogic().MyLogicState == LogicState.MainLobby)
                LogicFriend.PushLogicFriend(FriendListType.FRIEND);
        }

        /// <summary>
        /// Shows the one icon whose index equals nState and writes nNum1/nNum2 to the stamina
        /// label, or nNum1 alone when nNum2 is 0 or less. For example, (2, 3, 5) shows the PvP icon
        /// with 3/5, and (1, 120, 0) shows the infinity icon with 120.
        /// </summary>
        public void SetIconState(int nState, int nNum1, int nNum2)
        {
            for (int i = 0; i < EXT_IconList.Length; i++)
            {
                if (i == nState)
                {
                    EXT_IconList[i].SetActive(true);
                }
                else
                {
                    EXT_IconList[i].SetActive(false);
                }
            }

            if (nNum2 > 0)
            {
                EXT_Stamina_Current.text = nNum1.ToString() + "/" + nNum2.ToString();
            }
            else
            {
                EXT_Stamina_Current.text = nNum1.ToString();
            }

			// The stamina button is shown only with the stage stamina icon.
			if( nState == (int)E_IconState.ICONSTATE_STAMINA)
			{
				EXT_StaminaBtn.SetActive(true);
			}
			else
			{
				EXT_StaminaBtn.SetActive(false);
			}

            // Stored before CheckStamina runs so that later SetStamina calls draw for this state.
            m_nIconState = nState;

            CheckStamina(nState);
        }

        /// <summary>
        /// PvP and infinity states restart the countdown coroutine with the state value and return
        /// true; any other state empties the time label and returns false. Both paths first stop
        /// every coroutine on this component, so at most one countdown runs.
        /// </summary>
        bool CheckStamina(int state)
        {
            if(E_IconState.ICONSTATE_PVP != (E_IconState)state && E_IconState.ICONSTATE_INFINITY != (E_IconState)state)
            {
                StopAllCoroutines();

                EXT_StaminaTime.text = string.Empty;

                return false;
            }

            StopAllCoroutines();
            StartCoroutine("CheckStaminTime", state);
            return true;
        }

        /// <summary>
        /// Refreshes the recovery text once a second for the given stamina type and ends, emptying
        /// the label, as soon as that stamina reaches its maximum; otherwise it stops only through
        /// StopAllCoroutines in CheckStamina or SetStamina.
        /// </summary>
        IEnumerator CheckStaminTime(Const_Stamina.E_StaminaType type)
        {
            Information userInfo = IManager<UserManager>.Instance.GetInformation();
            while (true)
            {
                //if reached max stamina
                if (userInfo.IsMaxStamina(type))
                {
                    EXT_StaminaTime.text = string.Empty;
                    yield break;
                }

                int MaxstaminaCount = userInfo.StaminaContainer.GetMaxStamina(type);
                EXT_StaminaTime.text = InformationText.CreateLobbyStaminaName(userInfo, type, MaxstaminaCount);

                //expire time loop
                yield return new WaitForSeconds(1.0f);
            }
        }

        /// <summary>
        /// Activates only EXT_ScenePart[part] and hides the others. A positive nStringIndex becomes
        /// the title, while zero or a negative value shows the stamina figure and button instead;
        /// ClickGotoExchageMarket calls this with the infinity market string and the sub part.
        /// </summary>
        public void ShowSceneInfo(int nStringIndex, int part)
        {
            for (int i = 0; i < EXT_ScenePart.Length; i++)
            {
                if (i == part)
                {
                    EXT_ScenePart[i].SetActive(true);
                }
                else
                {
                    EXT_ScenePart[i].SetActive(false);
                }
            }

            if (nStringIndex > 0)
            {
                EXT_SceneTitle.text = GameText.GetText(nStringIndex);
            }
            else
            {
                SetStamina();
                EXT_StaminaBtn.SetActive(true);
            }
        }

        public void ShowSubInfo()
        {

        }

        public void HideSubInfo()
        {

        }

        /// <summary>
        /// The leaderboard button is enabled only when the saved login type is GOOGLE and Unity's
        /// Social local user is authenticated; a missing saved value reads as 0.
        /// </summary>
        void EnableLeaderboard()
        {
            int rtype = SaveData.Instance.GetInt(LoginPacket.ACCOUNT_TYPE, 0);
            Const_Login.E_LoginType type = (Const_Login.E_LoginType) rtype;

            if (type == Const_Login.E_LoginType.GOOGLE && Social.localUser.authenticated )
            {
                EXT_Leaderboard.isEnabled = true;
            }
            else
            {
                EXT_Leaderboard.isEnabled = false;
            }
        }

        public void RefreshMailExcMark()
        {
            Mail pMailInfo = IManager<UserManager>.Instance.GetMail();

            // The exclamation mark on the mail button follows whether any mail remains.
            if (pMailInfo.IsRemainMail() == true)
            {
                EXT_ExcMail.gameObject.SetActive(true);
            }
            else
            {
                EXT_ExcMail.gameObject.SetActive(false);
            }
        }
        void SetRank()
        {
            Information pUserInfo = IManager<UserManager>.Instance.GetInformation();

            EXT_Rank.text = string.Format("{0}", pUserInfo.Rank);
        }
        void SetNickName()
        {
            Information pUserInfo = IManager<UserManager>.Instance.GetInformation();

            EXT_NickName.text = pUserInfo.NickName;
        }
        void SetMoney()
        {
            Information pUserInfo = IManager<UserManager>.Instance.GetInformation();

            EXT_Money.text = string.Format("{0}", pUserInfo.Money);
        }
        void SetStamina()
        {
            if (m_nIconState == (int)E_IconState.ICONSTATE_STAMINA)
            {
                Information pUserInfo = IManager<UserManager>.Instance.GetInformation();

                int CurStamina = pUserInfo.GetStaminaCount(Const_Stamina.E_StaminaType.STAGE_STAMINA); 
                Information userinfo = IManager<UserManager>.Instance.Get<Information>();
                // The maximum comes from the UserGrowth row for the player's rank.
                Game.Table.UserGrowth tbmaxstamina = Game.Table.Manager.Get<Game.Table.UserGrowth>(userinfo.Rank);
                // Stamina above the rank maximum turns the label yellow, and values above 999 are
                // shown as 999+. With a maximum of 60, 1200 reads 999+/60 and 75 reads 75/60,
                // while 40 reads 40/60 in white.
                if (CurStamina > tbmaxstamina.Stamina)
                {
                    if (CurStamina > STAMINA_MAX)
                    {                        
                        EXT_Stamina_Current.text = STAMINA_MAX_STRING + "/" + tbmaxstamina.Stamina.ToString();
                    }
                    else
                    {
                        EXT_Stamina_Current.text = CurStamina.ToString() + "/" + tbmaxstamina.Stamina.ToString();
                    }

                    EXT_Stamina_Current.color = Color.yellow;
                }
                else
                {
                    EXT_Stamina_Current.text = CurStamina.ToString() + "/" + tbmaxstamina.Stamina.ToString();
                    EXT_Stamina_Current.color = Color.white;
                }

                // Restarts the countdown for stage stamina, replacing any coroutine already
                // running.
                StopAllCoroutines();
                StartCoroutine("CheckStaminTime", Const_Stamina.E_StaminaType.STAGE_STAMINA);
            }
            else if(m_nIconState == (int)E_IconState.ICONSTATE_INFINITY)
            {
                // In the infinity state only the point total is shown, with no maximum; other icon
                // states leave the label as it is.
                Information pUserInfo = IManager<UserManager>.Instance.Get<Information>();
                EXT_Stamina_Current.text = pUserInfo.InfinityPoint.ToString();
            }
        }
        void SetCash()
        {
            Information pUserInfo = IManager<UserManager>.Instance.GetInformation();

            EXT_Cash.text = string.Format("{0}", pUserInfo.Carat);
        }

        void SetFriendPoint()
        {
            Information pUserInfo = IManager<UserManager>.Instance.GetInformation();

            EXT_FriendPoint.text = string.Format("{0}",pUserInfo.FriendPoint);
        }

		void SetExp()
		{
			Information pUserInfo = IManager<UserManager>.Instance.GetInformation();
			
			float value = pUserInfo.GetExp();
			EXT_ExpBar.value = value;
			
			// The fraction is truncated to a whole percent, so 0.457 gives 45%.
			int nPer = (int)(value * 100.0f);
			EXT_EXPLabel.text = string.Format("{0}%",nPer);
		}
		
		void SetHonor()
		{
			Information pUserInfo = IManager<UserManager>.Instance.GetInformation();
		}

        /// <summary>
        /// Redraws every header figure; InitFunc also installs it as m_updateinformationFunc.
        /// </summary>
        public void SetMainInfo()
        {
            SetRank();
            SetNickName();
            SetMoney();
            SetStamina();
            SetCash();
            SetFriendPoint();
            SetExp();
            SetHonor();
        }

        public override void OnBegin()
        {
            EnableLeaderboard();
			
            EXT_UserInfo.SetActive(true);
            
            InitFunc();
			
        }

        /// <summary>
        /// Binds each header setter to its Information field so that a change to one value redraws
        /// just that label, SetMainInfo to full updates and SetStamina to stage stamina changes;
        /// OnEnd undoes all of these.
        /// </summary>
        void InitFunc()
        {
            Information Info = IManager<UserManager>.Instance.GetInformation();
            
            Info.m_updateinformationFunc = SetMainInfo;
            Info.SetActionInformationValue(E_InformationType.Rank, SetRank);
            Info.SetActionInformationValue(E_InformationType.NickName, SetNickName);
            Info.SetActionInformationValue(E_InformationType.Money, SetMoney);
            Info.SetActionInformationValue(E_InformationType.StageStamina, SetStamina);
            Info.SetActionInformationValue(E_InformationType.Carat, SetCash);
            Info.SetActionInformationValue(E_InformationType.FriendPoint, SetFriendPoint);
            Info.SetActionInformationValue(E_InformationType.Exp, SetExp);
            Info.SetActionInformationValue(E_InformationType.Honor, SetHonor);

            StaminaData ActStamina = Info.GetStamina(Share.Const_Stamina.E_StaminaType.STAGE_STAMINA);
            ActStamina.SetActionValue(SetStamina);
        }

        public override void OnEnd()
        {
            // When the user manager is already gone there is nothing to unhook, so the method
            // stops here.
            if (null == IManager<UserManager>.Instance)
                return;

            Information Info = IManager<UserManager>.Instance.GetInformation();

            Info.m_updateinformationFunc = null;
            Info.ClearActionInformation();
            
            StaminaData ActStamina = Info.GetStamina(Share.Const_Stamina.E_StaminaType.STAGE_STAMINA);
            ActStamina.SetActionValue(null);
        }
        public override void OnUpdate()
        {
        }

        /// <summary>
        /// Returns the scene string for a logic state, or 0 for states not listed, which
        /// ShowSceneInfo(int) treats as no change. Cases that set bChangeStamina switch the header
        /// to stage stamina after the switch; PvPLeaderBoard and DailyInfinity set the PvP or
        /// infinity icon themselves, and the other cases keep the current icon state.
        /// </summary>
        int GetLogicStateToSceneStringIndex(int nIndex)
        {
            int nCurSceneString = 0;
            bool bChangeStamina = false;
            switch ((E_LogicState)nIndex)
            {
                // Login maps to the negative main value, which ShowSceneInfo(int) reads as the
                // main lobby part.
                case E_LogicState.Login:
                    bChangeStamina = true;
                    nCurSceneString = (int)E_SceneString.SCENESTRING_MAIN;
                    break;
                case E_LogicState.Achievement:
                    bChangeStamina = true;
                    nCurSceneString = (int)E_SceneString.SCENESTRING_ACHIEVE;
                    break;
                case E_LogicState.Market:
                    bChangeStamina = true;
                    nCurSceneString = (int)E_SceneString.SCENESTRING_DGVICE;
                    break;
                case E_LogicState.DigiSale:
                    bChangeStamina = true;
                    nCurSceneString = (int)E_SceneString.SCENESTRING_DGVICE;
                    break;
                case E_LogicState.DigiAssign:
                    bChangeStamina = true;
                    nCurSceneString = (int)E_SceneString.SCENESTRING_DGVICE;
                    break;
                case E_LogicState.Skill:
                    nCurSceneString = (int)E_SceneString.SCENESTRING_MARKET;
                    break;
                case E_LogicState.Mail:
                    bChangeStamina = true;
                    nCurSceneString = (int)E_SceneString.SCENESTRING_MAIL;
                    break;
                case E_LogicState.MailDetail:
                    bChangeStamina = true;
                    nCurSceneString = (int)E_SceneString.SCENESTRING_MAIL;
                    break;
                case E_LogicState.SkillSale:
                    nCurSceneString = (int)E_SceneString.SCENESTRING_MARKET;
                    break;
                case E_LogicState.DigiCollect:
                    nCurSceneString = (int)E_SceneString.SCENESTRING_COLLECT;
                    break;
                case E_LogicState.DigiCollectDetail:
                    nCurSceneString = (int)E_SceneString.SCENESTRING_COLLECT;
                    break;
                case E_LogicState.SkillInfo:
                    nCurSceneString = (int)E_SceneString.SCENESTRING_MARKET;
                    break;
                case E_LogicState.SkillUp:
                    bChangeStamina = true;
                    nCurSceneString = (int)E_SceneString.SCENESTRING_SKILLUP;
                    break;
                case E_LogicState.DigiPowerUp:
                    bChangeStamina = true;
                    nCurSceneString = (int)E_SceneString.SCENESTRING_DG_POWERUP;
                    break;
                case E_LogicState.Difficulty:
                    nCurSceneString = (int)E_SceneString.SCENESTRING_SPECIALDUNGEON;
                    bChangeStamina = true;
                    break;
                case E_LogicState.PvPLeaderBoard:
                    // Sets the PvP icon with current over maximum PvP stamina through the main
                    // lobby logic.
                    LogicMainLobby pLogicMainPvpLobby = IManager<LogicManager>.Instance.Get<LogicMainLobby>();
                    Game.User.Information pUserPvpInfo = IManager<UserManager>.Instance.Get<Game.User.Information>();
                    int curPvpStamina = pUserPvpInfo.StaminaContainer.GetStaminaCount(Const_Stamina.E_StaminaType.PVP_STAMINA);
                    int maxPvpStamina = pUserPvpInfo.StaminaContainer.GetMaxStamina(Const_Stamina.E_StaminaType.PVP_STAMINA);
                    pLogicMainPvpLobby.SetIconState((int)GUIInformation.E_IconState.ICONSTATE_PVP, curPvpStamina, maxPvpStamina);
                    nCurSceneString = (int)E_SceneString.SCENESTRING_PVP;
                    break;
                case E_LogicState.PvPBattleReady:
                    nCurSceneString = (int)E_SceneString.SCENESTRING_PVP;
                    break;
                case E_LogicState.Friend:
                    bChangeStamina = true;
                    nCurSceneString = (int)E_SceneString.SCENESTRING_FRIEND;
                    break;
                case E_LogicState.BattleReady:
                    nCurSceneString = (int)E_SceneString.SCENESTRING_BATTLEREADY;
                    break;
                case E_LogicState.DailyInfinity:
                    nCurSceneString = (int)E_SceneString.SCENESTRING_INFINITY;
                    LogicMainLobby pLogicMainLobby = IManager<LogicManager>.Instance.Get<LogicMainLobby>();
                    Game.User.Information pUserInfo = IManager<UserManager>.Instance.Get<Game.User.Information>();

                    // Passing 0 as the second number shows the point total without a maximum.
                    pLogicMainLobby.SetIconState((int)GUIInformation.E_IconState.ICONSTATE_INFINITY, pUserInfo.InfinityPoint, 0);
                    break;
                case E_LogicState.DailyEvent:
                    bChangeStamina = true;
                    nCurSceneString = (int)E_SceneString.SCENESTRING_EVENTDUN;    
                    break;
                case E_LogicState.DailyDungeon:
                    bChangeStamina = true;
                    nCurSceneString = (int)E_SceneString.SCENESTRING_DAYLYDUN;
                    break;
                case E_LogicState.DigiDecomp:
                    bChangeStamina = true;
                    nCurSceneString = (int)E_SceneString.SCENESTRING_DG_DECOMP;
                    break;
                case E_LogicState.DigiEvol:
                    bChangeStamina = true;
                    nCurSceneString = (int)E_SceneString.SCENESTRING_DG_EVOL;
                    break;
                case E_LogicState.DigiDetailInfo:
                    bChangeStamina = true;
                    nCurSceneString = (int)E_SceneString.SCENESTRING_DG_DETAILINFO;
                    break;
                case E_LogicState.DigiFavor:
                    bChangeStamina = true;
                    nCurSceneString = (int)E_SceneString.SCENESTRING_DG_FAVOR;   
                    break;
                case E_LogicState.CompensateSelect:
                    bChangeStamina = true;
                    nCurSceneString = (int)E_SceneString.SCENESTRING_DG_COMPOSE;   
                    break;
                case E_LogicState.DigiVice:
                    bChangeStamina = true;
                    nCurSceneString = (int)E_SceneString.SCENESTRING_DGVICE;
                    break;
                case E_LogicState.InfinityGame:
                    bChangeStamina = true;
                    nCurSceneString = (int)E_SceneString.SCENESTRING_INFINITY_SET;    
                    break;
            }

            // Stage stamina is first set as current over maximum through the main lobby;
            // SetStamina then redraws it with the rank maximum and the overflow colour.
            if (bChangeStamina == true)
            {
                LogicMainLobby pLogicMainLobby = IManager<LogicManager>.Instance.Get<LogicMainLobby>();
                Game.User.Information pUserInfo = IManager<UserManager>.Instance.Get<Game.User.Information>();

                int curStamina = pUserInfo.StaminaContainer.GetStaminaCount(Const_Stamina.E_StaminaType.STAGE_STAMINA);
                int maxStamina = pUserInfo.StaminaContainer.GetMaxStamina(Const_Stamina.E_StaminaType.STAGE_STAMINA);

                pLogicMainLobby.SetIconState((int)GUIInformation.E_IconState.ICONSTATE_STAMINA, curStamina, maxStamina);
                SetStamina();
            }

            return nCurSceneString;
        }

        /// <summary>
        /// A result of 0 leaves the header untouched. A positive id sets the title and shows the
        /// sub part, and a negative id shows the main part with the stamina figure and button.
        /// </summary>
        public void ShowSceneInfo(int nLogicState)
        {          
           var nCurSceneString= GetLogicStateToSceneStringIndex(nLogicState);

           if( nCurSceneString == 0)
            {
                return;
            }

            if (nCurSceneString > 0)
            {
                EXT_SceneTitle.text = GameText.GetText(nCurSceneString);

                EXT_ScenePart[(int)E_Scene_Part.SCENE_PART_MAIN].SetActive(false);
                EXT_ScenePart[(int)E_Scene_Part.SCENE_PART_SUB].SetActive(true);
            }
            else
            {
                SetStamina();
                EXT_StaminaBtn.SetActive(true);

                EXT_ScenePart[(int)E_Scene_Part.SCENE_PART_MAIN].SetActive(true);
                EXT_ScenePart[(int)E_Scene_Part.SCENE_PART_SUB].SetActive(false);
            }
       }
    }
}

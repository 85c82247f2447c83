/*
 * Holds the signed-in player's client-side profile: currencies, rank and experience, sets of
 * cleared content, stamina pools, timed server-event rates, and assorted attendance, PvP and
 * subscription values. Game values usually arrive through SetUserInfo, which drops unchanged
 * values, stores new ones and then runs the callback registered for that E_InformationType, so UI
 * code must register callbacks before updates arrive. OnRegist seeds the rank and stamina, and
 * InitInformation then reads table rows to set stamina cooldowns and maximums. OnFixedUpdate
 * advances the stamina and timed-event timers on every fixed step, and OnUpdate routes the Android
 * back key through PrevButton.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game.Lobby;
using static Share.Packet.StoC.ServerEvent;

namespace Game.User
{
	public class Information : IContents
	{
		#region Action

		public delegate void SetInformationDelegate();

		public delegate void UpdateInformationDelegate();

		#endregion

		public const int INIT_RANK = 1;

		public const int DEFAULT_CLEAR_MAP = 0;

		/// <summary>
		/// NickName
		/// </summary>
		public string NickName { get; private set; }

		/// <summary>
		/// Cleared maps keyed by index; each value stores the death and skill flags that
		/// IsClearMapDeath and IsClearMapSkill read back.
		/// </summary>
		private Dictionary<int, ClearStageCondition> m_clearMaps = new Dictionary<int, ClearStageCondition>();

		private HashSet<int> m_clearPoints = new HashSet<int>();

		private HashSet<int> m_clearTrial = new HashSet<int>();

		private HashSet<int> m_collectedUnit = new HashSet<int>();

		private HashSet<int> m_clearRaid = new HashSet<int>();
		
		/// <summary>
		/// 가이드 북
		/// </summary>
		private HashSet<int> m_guideBook = new HashSet<int>();

		private HashSet<int> m_vehicleList = new HashSet<int>();
		
		private Stamina m_stamina = new Stamina();

		private SuddenlyEvent m_suddenlyEvet = new SuddenlyEvent();

		public int DailyDungeonClearCount;

		public void SetNickName(string name)
		{
			// Formatting through "{0}" turns a null name into an empty string instead of storing
			// null.
			NickName = string.Format("{0}", name);

			// This setter calls the NickName callback directly instead of going through
			// ActionInformationValue, and does not first check whether the name changed.
			if (m_informationFunc[(int)E_InformationType.NickName] != null)
				m_informationFunc[(int)E_InformationType.NickName]();
		}

		/// <summary>
		/// 계급
		/// </summary>
		public int Rank { get; private set; }

		/// <summary>
		/// 경험치
		/// </summary>
		public int Exp { get; private set; }

		/// <summary>
		/// 골드
		/// </summary>
		public int Money { get; private set; }

		/// <summary>
		/// 캐럿
		/// </summary>
		public int Carat { get; private set; }
				
		public int FriendPoint { get; private set; }
		public int FriendCount { get; set; }
		public int LeaderDraderexIndex { get; set; }
		public int ReductionPoint { get; private set; }
		public int Honor { get; private set; }

		public int InfinityPoint { get; private set; }
		/// <summary>
		/// Escalator
		/// </summary>
		public int VehicleIndex { get; set; }
		public int CurEscalatorGrade { get; set; }

		private Queue<RewardItem> m_rewards = new Queue<RewardItem>();
		public long HelperID { get; set; }

		/// <summary>
		/// 튜토리얼 상태 
		/// </summary>
		public Share.Const_Tutorial.TUTORIAL_STEP TutorialStep { get; set; }

		/// <summary>
		/// 현재 날짜
		/// </summary>
		public int AttendanceDay { get; set; }
		/// <summary>
		/// 오늘 출석 여부 체크
		/// </summary>
		public bool ToDayAttendaceCheck { get; set; }

		/// <summary>
		/// // 출석부 타입
		/// </summary>
		public int AttendanceType { get; set; }

		/// <summary>
		/// 준비된 일일 보상 개수
		/// </summary>
		public int DailyRewardCount { get; set; }

		/// <summary>
		/// 현재 준비된 일일 보상 인덱스
		/// </summary>
		public int DailyRewardIndex { get; set; }

		/// <summary>
		/// 일일 보상 시작 시간 세팅된 일일 보상 준비 완료시간
		/// </summary>
		public System.DateTime DailyRewardLastTime { get; set; }

		public System.DateTime DailyRewardEndTime { get; set; }

		// 이벤트 포인트
		public int EventPoint { get; private set; }

		/// <summary>
		/// PVP 점수
		/// </summary>
		public int PVPPoint { get; set; }
		/// <summary>
		/// 랭킹
		/// 
		/// </summary>
		public int PVPRank { get; set; }
		public int PvPWinCount { get; set; }
		public int PvPLoseCount { get; set; }

		public bool IsTakenReward { get; set; }
		public System.DateTime SeasonPvPEndTime { get; set; }


		public System.DateTime NextPvPSeasonStartTime { get; set; }

		public int WorldIndex { get; set; }

		/// <summary>
		/// Only replaces an entry that already exists, by removing it and adding a new condition;
		/// an index not yet in the map is ignored, so AddMaps must insert it first.
		/// </summary>
		public void SetClearMapValues(int index, bool bDeath ,bool bSkill )
		{
			if ( m_clearMaps.ContainsKey( index ) ==true )
			{
				m_clearMaps.Remove( index );
				ClearStageCondition clearStage = new ClearStageCondition( bDeath , bSkill );
				m_clearMaps.Add( index , clearStage );	
			}			
		}

		/// <summary>
		/// Exposes the live queue, so callers enqueue and dequeue rewards on this object's own
		/// instance.
		/// </summary>
		public Queue<RewardItem> Rewards { get { return m_rewards; } }

		// 최초 구독 정보 등록 날짜
		private System.DateTime m_subscriptionRegistDate = new System.DateTime();
		public System.DateTime SubscriptionRegistDate
		{
			get { return m_subscriptionRegistDate; }
			set { m_subscriptionRegistDate = value; }
		}

		// 구독 보상 받은 날짜
		private System.DateTime m_subscriptionRewardDate = new System.DateTime();
		public System.DateTime SubscriptionRewardDate
		{
			get { return m_subscriptionRewardDate; }
			set { m_subscriptionRewardDate = value; }
		}

        private long m_noticVersion;
        public long NoticVersion
        {
            set
            {
                m_noticVersion = value;
            }
            get
            {
                return m_noticVersion;
            }
        }


        // 한정 구매 리스트
        private List<int> m_LimitiedPurchase = new List<int>();
        /// <summary>
        /// The setter swaps in the caller's list, and later reads see that list.
        /// </summary>
        public List<int> LimitiedPurchase
        {
            get { return m_LimitiedPurchase; }
            set { m_LimitiedPurchase = value; }
        }

        private Queue<string> m_noticQueue = new Queue<string>();
        public Queue<string> NoticQueue
        {
            set
            {
                m_noticQueue = value;
            }

            get
            {
                return m_noticQueue;
            }
        }


        ////랭킹전 시즌 필드

        //랭킹보상그룹
        public static int mPvPRwardGroupID = 1;

        // 게임 시작 일
        public static int mGameStartDay = -1;
        
        public Information.UpdateInformationDelegate m_updateinformationFunc = null;
		/// <summary>
		/// A single optional callback; with none registered this is a no-op.
		/// </summary>
		public void UpdateInformation()
		{
			if (m_updateinformationFunc == null) 
				return;

			m_updateinformationFunc ();
		}

		/// <summary>
		/// Stamina
		/// </summary>
		public Stamina StaminaContainer { get { return m_stamina; } }

		/// <summary>
		/// SuddenlyEvent
		/// </summary>
		public SuddenlyEvent SuddenlyEvent { get { return m_suddenlyEvet; } }

		public Dictionary<int, ClearStageCondition> ClearMaps
		{
			get
			{
				return m_clearMaps;
			}
		}

		/// <summary>
		/// These getters return the live sets, so callers add and remove cleared ids on them
		/// directly.
		/// </summary>
		public HashSet<int> ClearPoints { get { return m_clearPoints; } }
		public HashSet<int> ClearTrial { get { return m_clearTrial; } }

		public HashSet<int> CollectedUnit { get { return m_collectedUnit; } }

		public HashSet<int> ClearRaid { get { return m_clearRaid; } }

		public HashSet<int> GuideBook { get { return m_guideBook; } }
		
		public HashSet<int> VehicleList { get { return m_vehicleList; } }

		#region Server Event
		/// <summary>
		/// 이벤트 타입
		/// </summary>
		public enum ServerEventType
		{
			/// <summary>
			/// Values are powers of two so they combine as bit flags; for example, active exp and
			/// gold bonuses give 1 | 16 = 17.
			/// </summary>
			NONE		= 0,
			USEREXP		= 1,
			DRADEREXEXP	= 2,
			STAMINA		= 4,
			CARAT		= 8,
			GOLD		= 16,
		};
		private int m_servereventType = (int)ServerEventType.NONE;
		public int CurrentServerEventType
		{
			get {
				return m_servereventType; 
			}
		}
		
		/// <summary>
		/// 서버 이벤트 보상비율들
		/// </summary>
		private List<ServerEventData> m_serverEvent = new List<ServerEventData> ();
		public List<ServerEventData> ServerEvent
		{
			get {
				return m_serverEvent;
			}
			set {
				// Assigning a new list recomputes the active-event mask, but adding to the list in
				// place does not. The mask is also a snapshot and is not refreshed as events start
				// or expire.
				m_serverEvent = value;
				m_servereventType = CheckServerEvent();
			}			
		}
	
		/// <summary>
		/// 서버 이벤트 중인지 체크
		/// </summary>
		/// <returns></returns>
		public int CheckServerEvent()
		{
			// Events whose window contains now, with both ends inclusive, add one flag for every
			// nonzero rate. Only zero versus nonzero matters here, not the size of the rate.
			System.DateTime nowTime = SynchronizationTime.GetSysDate();
			int result = 0;
			foreach( ServerEventData data in ServerEvent )
			{
				if( (nowTime < data.StartTime) || (data.EndTime < nowTime) )
				{
					continue;
				}
				
				if( 0 != data.EventUserExpRate )
				{
					result |= (int)ServerEventType.USEREXP;
				}
				if( 0 != data.EventDraderexExpRate )
				{
					result |= (int)ServerEventType.DRADEREXEXP;
				}
				if( 0 != data.EventStaminaRate )
				{
					result |= (int)ServerEventType.STAMINA;
				}
				if( 0 != data.EventCaratRate )
				{
					result |= (int)ServerEventType.CARAT;
				}
				if( 0 != data.EventGoldRate )
				{
					result |= (int)ServerEventType.GOLD;
				}						
			}
			return result;
		}
		/// <summary>
		/// 서버 이벤트가 더해진 후 변화할 객체 
		/// </summary>
		public ServerEventData ServerEventTotal
		{
			get
			{
				// Each rate starts at 100 (percent) and every active event adds its excess over
				// 100. For example, active exp rates of 150 and 120 give 100 + 50 + 20 = 170. A
				// rate of 0 means that event does not touch that value.
				ServerEventData serverEventdata = new ServerEventData();
				// Reads the event list from the Information instance registered with UserManager,
				// not from this object's own field.
				Information userInformaiton = IManager<UserManager>.Instance.Get<Information>();
				System.DateTime nowTime = SynchronizationTime.GetSysDate();
				serverEventdata.EventUserExpRate = 100;
				serverEventdata.EventDraderexExpRate = 100;
				serverEventdata.EventStaminaRate = 100;
				serverEventdata.EventCaratRate = 100;
				serverEventdata.EventGoldRate = 100;
				foreach( ServerEventData data in userInformaiton.m_serverEvent )
				{
					// Uses strict comparisons, unlike the inclusive checks in CheckServerEvent. At
					// exactly StartTime or EndTime a flag can be set while the total for that rate
					// stays at 100.
					if( data.StartTime < nowTime && nowTime < data.EndTime )
					{
						if( 0 != data.EventUserExpRate )
						{
							serverEventdata.EventUserExpRate += (data.EventUserExpRate - 100);
						}
						if( 0 != data.EventDraderexExpRate )
						{
							serverEventdata.EventDraderexExpRate += (data.EventDraderexExpRate - 100);
						}
						if( 0 != data.EventStaminaRate )
						{
							serverEventdata.EventStaminaRate += (data.EventStaminaRate - 100);
						}
						if( 0 != data.EventCaratRate )
						{
							serverEventdata.EventCaratRate += (data.EventCaratRate - 100);
						}
						if( 0 != data.EventGoldRate )
						{
							serverEventdata.EventGoldRate += (data.EventGoldRate - 100);
						}
					}
				}				
				return serverEventdata;
			}
		}
		#endregion

		#region STamina functions
		/// <summary>
		/// These stamina methods only forward to the Stamina container, which owns the per-type
		/// values.
		/// </summary>
		public void SetStaminaCooltime(Share.Const_Stamina.E_StaminaType type, double time)
		{
			m_stamina.SetStaminaCooltime(type, time);
		}

		public void SetMaxStamina(Share.Const_Stamina.E_StaminaType type, int stamina)
		{
			m_stamina.SetMaxStamina(type, stamina);
		}

		public int GetMaxStamina(Share.Const_Stamina.E_StaminaType type)
		{
			return m_stamina.GetMaxStamina( type);
		}

		public StaminaData GetStamina(Share.Const_Stamina.E_StaminaType type)
		{
			return m_stamina.FindStamina(type);
		}

		public int GetStaminaCount(Share.Const_Stamina.E_StaminaType type)
		{
			return m_stamina.GetStaminaCount(type);
		}

		public bool IsMaxStamina(Share.Const_Stamina.E_StaminaType type)
		{
			return m_stamina.IsMaxStamina(type);
		}
		public bool IsEnoughStamina(Share.Const_Stamina.E_StaminaType type, int requireStamina)
		{
			return m_stamina.IsEnoughStamina(type, requireStamina);
		}
		#endregion

		public override void OnRegist()
		{
			// Resets the rank to 1 before server data arrives, so InitInformation reads the first
			// growth row if it runs before any rank update.
			Rank = INIT_RANK;
			m_stamina.InitStamina();
		}

		public override void OnFixedUpdate()
		{
			// Runs on every fixed step: stamina recovers over time and expired timed events are
			// dropped.
			m_stamina.UpdateTimer();
			m_suddenlyEvet.UpdateTimer();
		}

		public override void OnUpdate()
		{
			// The Escape key is checked only on Android, where it serves as the device back key.
			if ( Application.platform == RuntimePlatform.Android && Input.GetKeyDown (KeyCode.Escape))
			{
				PrevButton();
			}
		}

		public void PrevButton()
		{
			Game.Lobby.GUIEvolutionAnimation animationPanel = IManager<GUIManager>.Instance.GetGUIElement<Game.Lobby.GUIEvolutionAnimation>();
			

			// While a scene is loading or the evolution animation is showing, the back key does
			// nothing.
			bool isAnimationShow = false;
			if ( GUI.SceneLoading.IsSceneLoading() == true )
				isAnimationShow = true;

			else if ( animationPanel == null )
				isAnimationShow = false;

			else
				isAnimationShow = animationPanel.IsEvolShow();

			if ( isAnimationShow == false )
			{
				// Priority order: a registered previous button handles the back key first, then
				// the pause menu during battle, and otherwise a quit confirmation.
				PreviousButton prevInstance = PreviousButton.GetPrevButton();
				if ( prevInstance != null )
				{
					prevInstance.CallButton();
				}
				else if ( Battle.GameFrame.IsInGameFrame() == true )
				{
					PauseWindow();
				}
				else
				{
					// Only the OK choice quits the application; the cancel callback is null, so
					// the box just closes.
					GUI.MessageBox.ShowOKCancel( GameText.GetText(70073), ()=> { Application.Quit() ;},  null , 70030/*종료*/ ,70031);
				}
			}
		}

        public override void OnApplicationPause(bool IsPause)
        {
            // Backgrounding the app opens the battle pause menu through the same checks as the
            // back key.
            if (IsPause)
            {
                PauseWindow();
            }
        }

		private void PauseWindow()
		{			
			// Acts only inside a battle frame that is not already paused (timeScale 0) and not
			// loading a scene, so repeated calls do not reopen the menu.
			if (  Battle.GameFrame.IsInGameFrame() == true && Time.timeScale != 0 && GUI.SceneLoading.IsSceneLoading() == false )
			{
				Battle.GUIGamePanel GameScene = IManager<GUIManager>.Instance.GetGUIElement<Battle.GUIGamePanel>();
				// GameScene is used without a null check, so this expects the battle panel to
				// exist whenever IsInGameFrame is true.
				UIButton btn = GameScene.EXT_Pause.GetComponent<UIButton>();
				if ( btn != null )
				{
					UIEventTrigger ett = GameScene.EXT_Pause.GetComponent<UIEventTrigger>();
					// Sets UIButton.current so that click handlers reading it see the pause
					// button, as during a real click. It is then cleared so later code does not
					// see a stale sender.
					UIButton.current = btn;

					EventDelegate.Execute( btn.onClick );
					if ( ett != null )
					{
						EventDelegate.Execute( ett.onClick );
					}
					UIButton.current = null;
				}
			}
		}

		/// <summary>
		/// Information
		/// </summary>
		private SetInformationDelegate[] m_informationFunc = new SetInformationDelegate[(int)E_InformationType.Max];

		/// <summary>
		/// Returns false for an uncleared index, which is the same answer as a cleared map whose
		/// flag is false.
		/// </summary>
		public bool IsClearMapDeath(int nIndex)
		{
			if( ClearMaps.ContainsKey(nIndex) == true )
			{
				return ClearMaps[ nIndex ].m_IsDeath;
			}
			return false;
		}

		public bool IsClearMapSkill(int nIndex)
		{
			if( ClearMaps.ContainsKey( nIndex ) == true )
			{
				return ClearMaps[ nIndex ].m_IsSkill;
			}
			return false;
		}

		public void CleaMaps()
		{
			ClearMaps.Clear();
		}

		public void AddMaps(int index, bool isDeath, bool isSkill)
		{
			ClearStageCondition clearStage = new ClearStageCondition(isDeath, isSkill);
			// Dictionary.Add throws on a duplicate index, so existing entries must go through
			// SetClearMapValues or be cleared first.
			ClearMaps.Add(index, clearStage);
		}

		public float GetExp()
		{
			// Returns progress toward the next rank as a fraction; for example, 150 exp against a
			// NeedExp of 300 gives 0.5. Because the division is in float, a NeedExp of 0 gives
			// Infinity (or NaN when Exp is also 0) instead of an exception.
			Table.UserGrowth table = Table.Manager.Get<Table.UserGrowth> (Rank);
			int needExp = table.NeedExp;
			return ((float)Exp / (float)needExp);
		}

		private void ActionInformationValue(E_InformationType type)
		{
			// An unregistered type returns early, so an Exp change with no Exp callback also skips
			// the StageStamina refresh below.
			if (m_informationFunc[(int)type] == null)
				return;
			
			m_informationFunc[(int)type]();
			if(type == E_InformationType.Exp)
			{
				// Exp changes also fire the StageStamina callback, so the count of stages the
				// player can enter refreshes with them.
				ActionInformationValue(E_InformationType.StageStamina);	// 비변하는 exp가 변경되면 스테이지 참가 가능 갯수도 변경되도록.
			}
		}

		public void SetActionInformationValue(E_InformationType type, SetInformationDelegate func)
		{
			// Keeps one callback per type: registering replaces the previous one, and passing null
			// unregisters it. The array has one slot for each type below Max.
			m_informationFunc[(int)type] = null;
			m_informationFunc[(int)type] = func;
		}

		public void ClearActionInformation()
		{
			// Drops every registered callback, so no UI refresh fires until callbacks are
			// registered again.
			for(int i = 0 ; i < (int)E_InformationType.Max ; i++)
			{
				m_informationFunc[i] = null;
			}
		}

		public void SetUserInfo(int data, E_InformationType type)
		{
			bool bUpdateInform = false;
			// Each case returns early when the value is unchanged, so callbacks fire only on a
			// real change.
			switch(type)
			{
			case E_InformationType.Carat:
				if (Carat == data) 
					return;

				Carat = data;
				bUpdateInform = true;
				break;
				
			case E_InformationType.Exp:
				if (Exp == data) 
					return;
				
				Exp = data;
				bUpdateInform = true;
				break;
				
			case E_InformationType.StageStamina:
				// Stage stamina is not stored here. The value is only compared with the
				// container's current count, and the callback fires when the two differ.
				int stamina = GetStaminaCount( Share.Const_Stamina.E_StaminaType.STAGE_STAMINA );
				if (stamina == data) 
					return;
				
				bUpdateInform = true;
				break;

			case E_InformationType.Money:
				if (Money == data) 
					return;
				
				Money = data;
				bUpdateInform = true;
				break;
				
			case E_InformationType.Rank:
				if (Rank == data) 
					return;
				
				Rank = data;
				// A rank change updates the spell tree before the Rank callback runs.
				GetContents<SpellTree>().UpdateSpellTree(Rank);
				bUpdateInform = true;
				break;
				
			case E_InformationType.FriendPoint:
				if (FriendPoint == data) 
					return;
				
				FriendPoint = data;
				bUpdateInform = true;
				break;
				
			case E_InformationType.ReductionPoint:
				if (ReductionPoint == data) 
					return;
				
				ReductionPoint = data;
				bUpdateInform = true;
				break;
				
			case E_InformationType.Honor:
				if (Honor == data) 
					return;
				
				Honor = data;
				bUpdateInform = true;
				break;
				
			case E_InformationType.EventPoint:
				if (EventPoint == data) 
					return;
				
				EventPoint = data;
				bUpdateInform = true;
				break;
			case E_InformationType.InfinityPoint:
				if (InfinityPoint == data) 
					return;
				
				InfinityPoint = data;
				bUpdateInform = true;
				break;
			default:
				// Types with no case, such as NickName, are logged and ignored without firing any
				// callback.
				Debug.LogError("not found type : " + type);
				return;
			}

			if (bUpdateInform == false)
				return;
	
			ActionInformationValue(type);
		}

		public void InitInformation()
		{
			// Stage, raid, trial and infinity-tower stamina all share the NORMAL_STAGE cooldown,
			// while PvP uses the RANKINGMATCH_TIMER value.
			Table.IntegerValue staminatable = Table.Manager.Get<Table.IntegerValue> ((int)IntegerValueType.NORMAL_STAGE);
			Table.IntegerValue staminatable2 = Table.Manager.Get<Table.IntegerValue> ((int)IntegerValueType.RANKINGMATCH_TIMER);

			SetStaminaCooltime(Share.Const_Stamina.E_StaminaType.STAGE_STAMINA, staminatable.Value);
			SetStaminaCooltime(Share.Const_Stamina.E_StaminaType.RAID_STAMINA, staminatable.Value);
			SetStaminaCooltime(Share.Const_Stamina.E_StaminaType.PVP_STAMINA, staminatable2.Value);
			SetStaminaCooltime(Share.Const_Stamina.E_StaminaType.TRIAL_STAMINA, staminatable.Value);
			SetStaminaCooltime(Share.Const_Stamina.E_StaminaType.INFINITYTOWER_STAMINA, staminatable.Value);

			Table.IntegerValue  table = Table.Manager.Get<Table.IntegerValue>((int)IntegerValueType.NORMAL_PVP);
			SetMaxStamina(Share.Const_Stamina.E_StaminaType.PVP_STAMINA, table.Value);

			// The stage stamina maximum comes from the growth row for the current Rank, so this
			// must run after Rank holds the player's real rank.
			Table.UserGrowth ug = Table.Manager.Get<Table.UserGrowth> (Rank);
			SetMaxStamina(Share.Const_Stamina.E_StaminaType.STAGE_STAMINA, ug.Stamina);
		}

		public static bool IsPassedToDay()
		{
			// Compares only the day of the month with the recorded start day. A start day of 31
			// followed by day 1 returns true, but the same day number a month later returns false.
			int day = SynchronizationTime.GetSysDate().Day;

			// -1 means no start day has been recorded yet, so the day never counts as passed.
			if ( mGameStartDay == -1 )
			{
				return false;
			}
			else if ( day != mGameStartDay )
			{
				return true;
			}

			return false;
		}
	}
}

/*
 * Runs the stage-start lobby screen. It shows the chosen stage's title, difficulty, entry cost and
 * reward icons, places five team slots using one of four formation position sets, and fills lists
 * of PvP buff rows and helper friends from two UI pools. OnBegin has to run first: it calls Create
 * to bind slot indices and DraderexBatch components, fills the formation map, registers both pools
 * and subscribes to the friend-list packet. OnEnd releases the two pools. Show reads the
 * LogicStageStarter's stage type to choose between the normal team tabs and the single
 * infinity-tower tab, then has the user Team and the TeamSetting logic select the saved tab.
 * mPvPBuffItems holds the live buff rows so the select-all, cancel and price routines can walk
 * them, and each price recount also swaps the buy-all buttons.
 */
using Game.Table;
using Game.User;
using Game.GUI;
using Game.SceneUtility;
using System;
using System.Collections.Generic;
using UnityEngine;
using Share;
using String = System.String;
using Team = Game.User.Team;

namespace Game.Lobby
{
	public class GUIStarterStage : GameGUIIElement
	{
		/// <summary>
		/// Keys passed to UIPool. The two values have to differ because friend rows and PvP buff
		/// rows are registered in OnBegin and released in OnEnd as separate pools.
		/// </summary>
		public const int FRIEND_POOL_ID = 0;
		public const int POOL_PVP_BUFF_ITEM_ID = 1000;

		/// <summary>
		/// One array of five local positions per formation. OnBegin maps these four arrays to
		/// formation indices 0–3 in m_formation, and SetTeamFormation copies entry i to team slot i
		/// and its setting button.
		/// </summary>
		public Vector3[] EXT_FormationPosition_1 = new Vector3[5];
		public Vector3[] EXT_FormationPosition_2 = new Vector3[5];
		public Vector3[] EXT_FormationPosition_3 = new Vector3[5];
		public Vector3[] EXT_FormationPosition_4 = new Vector3[5];
		public Sprite[] EXT_FormationIconList = null;

		public GameObject[] EXT_TeamSlot = null; //장착 슬릇의 종류들 
		public GameObject[] EXT_CharacterSettingButton = null; //각종 컨텐츠 버튼 켯다 껏다함.
		public GameObject[] EXT_TeamTabSelect = null; //탭으로 선택된 Select
		public GameObject[] EXT_TeamTabLock = null; //탭으로 봉인된 탭.
		/// <summary>
		/// Show turns on every tab button for ordinary stages, while ShowInfity leaves only the
		/// button at index 0 visible.
		/// </summary>
		public GameObject[] EXT_TeamTabBtns = null; 

		public UI2DSprite EXT_FormationIcon = null;
		public UILabel EXT_FormationLevel = null;
        public UILabel EXT_FormationName = null;
        public UI2DSprite EXT_SkillIcon = null;
        public UILabel EXT_SkillInfoName = null;
        public UILabel EXT_SkillInfoText = null;

		public UILabel EXT_FormationValueText1 = null;
		public UILabel EXT_FormationValueText2 = null;
		
		/// <summary>
		/// m_RewardList holds the icon paths already placed, so updateRewardList can skip repeats.
		/// m_ObjList holds the reward objects it instantiated, which it destroys on the next
		/// refresh.
		/// </summary>
		List<String> m_RewardList = new List<string>();
		List<GameObject> m_ObjList = new List<GameObject>();
		
		/// <summary>
		/// Helper friend rows keyed by FriendID. UpdateFriendList returns them all to the pool
		/// before it rebuilds, and SelectFriend highlights by key. A repeated FriendID in the input
		/// makes Dictionary.Add throw.
		/// </summary>
		private Dictionary<int, GUIStageStarterFriendItem> m_friendTree = new Dictionary<int, GUIStageStarterFriendItem>();
		public GameObject EXT_FriendPrefabItem = null;	// 도우미로 고를 친구 한 줄 (GUIStageStarterFriendItem)
		public UIGrid EXT_FriendGrid = null;
		/// <summary>
		/// Formation index to slot positions, filled in OnBegin. SetTeamFormation with a key
		/// outside 0–3 throws KeyNotFoundException.
		/// </summary>
		private Dictionary<int, Vector3[]> m_formation = new Dictionary<int, Vector3[]>();

		/// <summary>
		/// One DraderexBatch per team slot, fetched in Create. SetDraderexSlot writes through this
		/// array, so its slot argument must be 0–4.
		/// </summary>
		private DraderexBatch[] m_itemInfo = null;
		
		public UILabel EXT_DungeonTitleText = null;
		public UILabel EXT_DungeonInfoText = null;
		public UILabel EXT_DungeonStaminaText = null;
		public UISprite EXT_DungeonStaminaIcon = null;
		public UILabel[] EXT_BuffText = null;

		public UILabel m_costLabel = null;
		public UI2DSprite[] EXT_RewardItems = null;
		public UI2DSprite[] EXT_MonsterList = null;
		public UILabel EXT_RewardMoney = null;
		public UILabel EXT_RewardEXP = null;
		public UIGrid EXT_RewardGrid = null;
		public UIScrollView EXT_ScollView = null;
		public GameObject PrefabItem = null;

		public GameObject EXT_PvPBuffPrefabItem = null;
		public UIScrollView EXT_PvPBuffScollView = null;
		public UIGrid EXT_PvPBuffGrid = null;
		public UILabel EXT_BuyPvPPrice = null;
		List<GameObject> mPvPBuffItems = new List<GameObject>();

		public GameObject[] mStartGuiMenu_Stage = new GameObject[2];
		public GameObject EXT_Skill = null;
		public GameObject EXT_ToolTip = null;

		public GameObject EXT_ConditionBtn = null;

		public GameObject EXT_BuyAllBtn = null;
		public GameObject EXT_CancelBuyAllBtn = null;

		/// <summary>
		/// UppdateBuyPvPPrice compares the selected row count with this value. When they are equal,
		/// the buy-all button is swapped for the cancel button.
		/// </summary>
		public int MaxPVPItemCount;
		public List<GameObject> GetBuffItems(){ return mPvPBuffItems; }
		public int SavedStageIndex { get; set; } 

		public void ShowTooltip()
		{
			EXT_ToolTip.SetActive( true );
			
		}
		/// <summary>
		/// Passes the tooltip index and positions to the GUIDynamicTooltip on EXT_ToolTip and does
		/// nothing if that component is missing. It does not make the tooltip visible; ShowTooltip
		/// does that.
		/// </summary>
		public void SetTooltip( int nIndex, float fPosX, float fPosY, float fDiffX, float fDiffY )
		{
			GUIDynamicTooltip comp = EXT_ToolTip.GetComponent<GUIDynamicTooltip>();
			if( comp != null )
				comp.SetToolTip(nIndex, fPosX, fPosY, fDiffX, fDiffY);
		}
		public void HideToolTip()
		{
			EXT_ToolTip.SetActive( false );
		}
		/// <summary>
		/// Shows a stage's death and skill condition markers. A background appears only when its
		/// reward field is non-zero, and the marker on it only when user information reports that
		/// condition as cleared. Example: Reward_1 = 5, Reward_2 = 0 shows the death background and
		/// the condition button but hides the skill background.
		/// </summary>
		public void SetDeathAndSkillIcon(int stageIndex)
		{
			User.Information information = IManager<UserManager>.Instance.GetInformation();
			Table.Stage stageData = Table.Manager.Get<Table.Stage>(stageIndex);
			//조건이없을 경우, 버튼을 누를수 없음.
			if( stageData.Reward_1 == 0 )
			{
				EXT_Death_Bg.SetActive(false);
				EXT_Death.SetActive(false);
				EXT_ConditionBtn.SetActive(false);
			}
			else
			{
				EXT_Death_Bg.SetActive(true);
				EXT_Death.SetActive(information.IsClearMapDeath(stageIndex));
				EXT_ConditionBtn.SetActive(true);
			}
			if( stageData.Reward_2 == 0 )
			{
				EXT_Skill_Bg.SetActive(false);
				EXT_Skill.SetActive(false);
				// Sets the button from Reward_1 again so that a zero Reward_2 does not hide a
				// button the first check enabled. The button is visible when either field is
				// non-zero.
				EXT_ConditionBtn.SetActive(stageData.Reward_1 != 0);
			}
			else 
			{
				EXT_Skill_Bg.SetActive(true);
				EXT_Skill.SetActive(information.IsClearMapSkill(stageIndex));
				EXT_ConditionBtn.SetActive(true);
			}
		}

		public GameObject EXT_Death = null;
		public GameObject EXT_Death_Bg = null;
		public GameObject EXT_Skill_Bg = null;
		
		/// <summary>
		/// This mode's integer value also serves as the index into mStartGuiMenu_Stage.
		/// </summary>
		private Share.Const_GameMode.E_GameMode mCurMenuType = Share.Const_GameMode.E_GameMode.PVE;
		eTeamUseType mCurTeamUseType = eTeamUseType.TS_NORMAL;
		
		/// <summary>
		/// Hides every non-null stage menu, then shows the one whose index equals the mode's
		/// integer value. That value must be a valid index into mStartGuiMenu_Stage, which has two
		/// entries by default.
		/// </summary>
		public void UpdateStartMenuType(Share.Const_GameMode.E_GameMode GameMode)
		{
			mCurMenuType = GameMode;
			for( int i = 0; i < mStartGuiMenu_Stage.Length; i++ )
			{
				if( mStartGuiMenu_Stage[i] == null )
					continue;
				
				mStartGuiMenu_Stage[i].SetActive(false);
			}
			
			if( mStartGuiMenu_Stage[(int)mCurMenuType] != null )
				mStartGuiMenu_Stage[(int)mCurMenuType].gameObject.SetActive(true);
		}

		/// <summary>
		/// Infinity-tower stages always go through ShowInfity, even when the screen is already
		/// visible. Other stages set the common team type and return early if the GameObject is
		/// already active, so tabs, buttons and the buy-all state are reset only when the screen
		/// first appears.
		/// </summary>
		public override void Show()
		{
			LogicStageStarter starter = IManager<LogicManager>.Instance.Get2<LogicStageStarter>();
			if( starter.GetStageData().StageType == E_StageType.INFINITYTOWER)
			{
				ShowInfity();
			}
			else
			{
				mCurTeamUseType = eTeamUseType.TS_COMMON;
				if( base.gameObject.activeSelf )
					return;

				for( int i = 0; i < EXT_TeamTabBtns.Length; ++i )
				{
					EXT_TeamTabBtns[i].gameObject.SetActive(true);
				}
				base.gameObject.SetActive(true);
				SetActiveCharacterContentsButton(true);
				this.SetBuyAllBtnState(true);
				UpdateTeamSelectTabState(eTeamUseType.TS_COMMON);
			}
		}

		public eTeamUseType GetCurrentUseTeamType()
		{
			return mCurTeamUseType;
		}

		/// <summary>
		/// Hides every tab button and then turns tab 0 back on, so infinity mode offers one team
		/// tab. Unlike Show, it does not reset the buy-all buttons and does not check whether the
		/// screen is already active.
		/// </summary>
		public void ShowInfity()
		{
			mCurTeamUseType = eTeamUseType.TS_INFINITY;
			
			for(int i = 0; i < EXT_TeamTabBtns.Length; ++i)
			{
				EXT_TeamTabBtns[i].gameObject.SetActive(false);
			}

			EXT_TeamTabBtns[0].gameObject.SetActive(true);
			base.gameObject.SetActive(true);
			SetActiveCharacterContentsButton(true);
			UpdateTeamSelectTabState(eTeamUseType.TS_INFINITY);
		}

		/// <summary>
		/// Refreshes the team state for the user's rank, then has TeamSetting select the team index
		/// stored for this use type. Any open tooltip is closed afterwards.
		/// </summary>
		public void UpdateTeamSelectTabState(eTeamUseType UseType)
		{
			//유저에게서 선택된 파일을 찾아낸다.
			Game.User.Information user = IManager<UserManager>.Instance.Get<Game.User.Information>();
			var team = IManager<UserManager>.Instance.Get<Team>();
			team.UpdateTeamState(UseType, user.Rank);
			int selectTeamIndex = team.GetSelectTeamIndex(UseType);
			var teamSetting = IManager<LogicManager>.Instance.Get<TeamSetting>();
			teamSetting.SelectTabByTeamIndex(UseType, selectTeamIndex);
			
			this.HideToolTip();
		}
		/// <summary>
		/// Does not deactivate this GameObject itself. It pops the current logic off the
		/// LogicManager.
		/// </summary>
		public override void Hide()
		{
			IManager<LogicManager>.Instance.PopGameLogic();
		}

		protected override void ShowOption()
		{
			Inventory inventory = IManager<LogicManager>.Instance.Get<Inventory>();
			inventory.InventoryUpdate();
		}

		/// <summary>
		/// Called from OnBegin. It reuses GUITeamSetting's button array by reference, so both
		/// screens move and toggle the same button objects. It tags the first five slots and
		/// buttons with their index, which requires both arrays to hold at least five entries and
		/// each slot to already carry IntIndex and DraderexBatch components.
		/// </summary>
		public void Create()
		{
			GUITeamSetting teamSetting = IManager<GUIManager>.Instance.GetGUIElement<GUITeamSetting>();
			m_itemInfo = new DraderexBatch[5];
			EXT_CharacterSettingButton=teamSetting.EXT_CharacterSettingButton;
			
			for (int i = 0; i < 5; ++i )
			{
				EXT_TeamSlot[i].GetComponent<IntIndex>().Index = i;
				EXT_CharacterSettingButton[i].AddComponent<IntIndex>().Index = i;

				m_itemInfo[i] = EXT_TeamSlot[i].GetComponent<DraderexBatch>();
			}
		}
		
		public void SetDraderexSlot(eTeamUseType t, int slot, Int64 ID, int draderexIndex, int cost, bool isLeader, string skillString)
		{
			m_itemInfo[slot].SetDraderexInfo(ID, draderexIndex, cost, isLeader, t, skillString);
		}
		
		//슬릇에 셋팅된 캐릭터를 세팅한다.
		public void SetTeamFormation(int formationIndex)
		{
			// The loop runs over Pos.Length, which is five for every default formation, matching
			// the five slots. Each slot keeps its z value, while the setting button gets z = 0.
			Vector3[] Pos = m_formation[formationIndex];
			for (int i = 0; i < Pos.Length; ++i)
			{
									// 포지션 x, y 지정..
				EXT_TeamSlot[i].transform.localPosition = new Vector3(Pos[i].x, Pos[i].y, Pos[i].z);
				SetCharacterSettingButton(i, Pos[i].x, Pos[i].y);
			}
		}

		/// <summary>
		/// index selects an entry of EXT_CharacterSettingButton, and that object must carry a
		/// GUICharacterEventButton.
		/// </summary>
		public void SetActiveLeaderMark(int index, bool isActive)
		{
			EXT_CharacterSettingButton[index].GetComponent<GUICharacterEventButton>().SetActiveLeaderMark(isActive);
		}
		public void AllHideLeaderMark()
		{
			for( int i = 0; i < EXT_CharacterSettingButton.Length; ++i )
			{
				GUICharacterEventButton target = EXT_CharacterSettingButton[i].GetComponent<GUICharacterEventButton>();
				target.SetActiveLeaderMark(false);
			}
		}

		//해당 캐릭터 셋팅 버튼에 대한 셋팅.
		public void SetCharacterSettingButton(int index, float xPos, float yPos)
		{
			EXT_CharacterSettingButton[index].transform.localPosition = new UnityEngine.Vector3(xPos, yPos, 0.0f);
		}
		//리더 선택 버튼 활성화 여부.
		public void SetActiveLeaderSelectButton(int index, bool isActive)
		{
			EXT_CharacterSettingButton[index].GetComponent<GUICharacterEventButton>().SetActiveLeaderSelectButton(isActive);
		}
		//위치 선택 버튼 활성화여부.
		public void SetActivePositionSelectButton(int index, bool isActive)
		{
            EXT_CharacterSettingButton[index].GetComponent<GUICharacterEventButton>().SetActivePositionSelectButton(isActive);
		}
		//위치 변경 버튼 활성화 여부.
		public void SetActivePositionChangetButton(int index, bool isActive)
		{
            EXT_CharacterSettingButton[index].GetComponent<GUICharacterEventButton>().SetActivePositionChangeButton(isActive);
		}
		public void SetActivePositionSwapButton(int index, bool isActive)
		{
			EXT_CharacterSettingButton[index].GetComponent<GUICharacterEventButton>().SetActivePositionSwapButton(isActive);
		}
		//방출 버튼 활성화 여부.
		public void SetActiveRemoveButton(int index, bool isActive)
		{
			EXT_CharacterSettingButton[index].GetComponent<GUICharacterEventButton>().SetActiveRemoveButton(isActive);
		}

		public void SetFormationName(int stringIndex)
		{
			EXT_FormationName.text = Game.GameText.GetText(stringIndex);
		}

		public void EnableTeamTabButton(int index, bool isEnable)
		{
			// The lock overlay shows the opposite of the enable flag: an enabled tab has its lock
			// hidden.
			EXT_TeamTabLock[index].SetActive( (!isEnable ) );
		}
		
		/// <summary>
		/// Clears every select highlight and then shows only the one at index. UseType does not
		/// affect the result.
		/// </summary>
		public void StartTeamTabButton(eTeamUseType UseType, int index)
		{
			ResetTeamTabButton();
			EXT_TeamTabSelect[index].SetActive(true);
		}
		
		public void ResetTeamTabButton()
		{
			for( int i = 0; i < EXT_TeamTabSelect.Length; ++i )
			{
				EXT_TeamTabSelect[i].SetActive(false);
			}
		}

		/// <summary>
		/// When no leader skill is given, the name and icon are cleared and text 204 is shown.
		/// Otherwise the icon comes from its path, the name from the string table, and the
		/// description from DraderexItem.GetPassiveSkillString.
		/// </summary>
		public void SettingLeaderSkill(Table.LeaderSkill leaderSkill)
		{
			if( leaderSkill == null )
			{
				EXT_SkillInfoName.text = string.Empty;
				EXT_SkillInfoText.text = Game.GameText.GetText(204);
				EXT_SkillIcon.sprite2D = null;
			}
			else
			{
				EXT_SkillIcon.sprite2D = IconResource.CreateIconSprite( leaderSkill.LeaderSkillIconPath );
				EXT_SkillInfoName.text = Game.GameText.GetText(leaderSkill.NameStringIndex);
				EXT_SkillInfoText.text = DraderexItem.GetPassiveSkillString(leaderSkill);
			}
		}
		
		/// <summary>
		/// index is a TeamBatch table row whose icon is loaded. level is only shown as text.
		/// </summary>
		public void SettingTeamFormationIcon(int index, int level)
		{
			var batch = Game.Table.Manager.Get<Game.Table.TeamBatch>(index);
			EXT_FormationIcon.sprite2D = IconResource.CreateIconSprite(batch.IconPath);
			EXT_FormationLevel.text = level.ToString();
		}

		public void SettingTeamInformationText(string formationValueText1, string formationValueText2)
		{
			EXT_FormationValueText1.text = formationValueText1;
			EXT_FormationValueText2.text = formationValueText2;
		}

		/// <summary>
		/// Returns each tracked buff row to its pool, then empties the list so later passes never
		/// touch returned objects.
		/// </summary>
		void ReturnPvPBuffItem()
		{
			for( var i = 0; i < mPvPBuffItems.Count; ++i )
			{
				UIPool.Return(POOL_PVP_BUFF_ITEM_ID, mPvPBuffItems[i]);
			}
			
			mPvPBuffItems.Clear();
		}
		
		/// <summary>
		/// The two buttons are mutually exclusive: true shows buy-all, false shows cancel.
		/// </summary>
		public void SetBuyAllBtnState(bool isBuyPossible)
		{
			if(	isBuyPossible == true )
			{
				EXT_BuyAllBtn.SetActive(true);
				EXT_CancelBuyAllBtn.SetActive(false);
			}
			else
			{
				EXT_BuyAllBtn.SetActive(false);
				EXT_CancelBuyAllBtn.SetActive(true);
			}
		}

		/// <summary>
		/// Deselects every valid row, then recounts the price so the label and buttons match the
		/// new state.
		/// </summary>
		public void CancelBuyAllBtn()
		{
			for( var i = 0; i < mPvPBuffItems.Count; ++i )
			{
				if( mPvPBuffItems[i] == null )
					continue;
				
				GUIPvP_VolatileItem targetItem = mPvPBuffItems[i].GetComponent<GUIPvP_VolatileItem>();
				if( targetItem == null )
					continue;
				
				targetItem.DeSelect();
			}
			UppdateBuyPvPPrice();
		}

		/// <summary>
		/// Selects every valid row, then recounts. If every row counted toward MaxPVPItemCount, the
		/// cancel button replaces buy-all.
		/// </summary>
		public void BuyAllPvPItems()
		{
			for( var i = 0; i < mPvPBuffItems.Count; ++i )
			{
				if( mPvPBuffItems[i] == null )
					continue;
				
				GUIPvP_VolatileItem targetItem = mPvPBuffItems[i].GetComponent<GUIPvP_VolatileItem>();
				if( targetItem == null )
					continue;
				
				targetItem.Select();
			}
			UppdateBuyPvPPrice();
		}

		/// <summary>
		/// Adds up BuffShop.price for the selected rows. It skips null rows, rows without the
		/// component, and rows whose shop ID has no table entry, and skipped rows are not counted.
		/// "{0:##,##}" groups thousands, so 1500 becomes "1,500" in a culture using commas, and a
		/// total of 0 gives an empty label.
		/// </summary>
		public void UppdateBuyPvPPrice()
		{
			int TotalPrice = 0;
			int TotalCount = 0;
			for( var i = 0; i < mPvPBuffItems.Count; ++i )
			{
				if( mPvPBuffItems[i] == null )
					continue;
				
				GUIPvP_VolatileItem targetItem = mPvPBuffItems[i].GetComponent<GUIPvP_VolatileItem>();
				if( targetItem == null )
					continue;
				
				if( !targetItem.IsSelect() )
					continue;
				
				Game.Table.BuffShop table = Game.Table.Manager.Get<Game.Table.BuffShop>(targetItem.GetBuffShopID());
				if( table == null )
					continue;
				
				TotalPrice += table.price;
				TotalCount++;
			}
			if (EXT_BuyPvPPrice)
				EXT_BuyPvPPrice.text = string.Format("{0:##,##}", TotalPrice);

			if( TotalCount == MaxPVPItemCount )
			{
				SetBuyAllBtnState(false);
			}
			else
			{
				SetBuyAllBtnState(true);
			}
		}
		
		//PvP 버퍼아이템을 업데이트 한다.
		public void UpdatePvPMenu()
		{
			// Rebuilds the buff list: it returns the old rows, sets the price label to "0", then
			// requests one pooled row for each BuffShop table entry. Each row is parented to the
			// grid at zero local position and unit scale, filled, and set to send its messages to
			// MyObject. A row lacking GUIPvP_VolatileItem goes straight back to the pool. The
			// buy-all buttons keep their previous state.
			ReturnPvPBuffItem();
			if (EXT_BuyPvPPrice)
				EXT_BuyPvPPrice.text = "0";
			
			var pvpBuffTable = Game.Table.Manager.GetTable<Game.Table.BuffShop>(); 
			foreach(var keyValue in pvpBuffTable.Elements)
			{
				Game.Table.BuffShop tableItem = keyValue.Value as Game.Table.BuffShop;
				if( tableItem == null )
					continue;

				GameObject spawnTarget = UIPool.Request(POOL_PVP_BUFF_ITEM_ID);
				GUIPvP_VolatileItem targetItem = spawnTarget.GetComponent<GUIPvP_VolatileItem>();
				if( targetItem == null )
				{
					UIPool.Return(POOL_PVP_BUFF_ITEM_ID, spawnTarget);
					continue;
				}
				var spawnTransform = spawnTarget.transform;
				spawnTransform.parent = EXT_PvPBuffGrid.transform;
				spawnTransform.localPosition = Vector3.zero;
				spawnTransform.localScale = Vector3.one;
				
				targetItem.SetInfo(tableItem);
				targetItem.MessageObject = MyObject;

				mPvPBuffItems.Add(spawnTarget);
			}

			EXT_PvPBuffGrid.Reposition();
		}

		//클릭시 스테이지정보를 업데이트 한다.
		public void UpdateStage(Stage stageData)
		{
			// When HiddenReward is true, the reward grid is not rebuilt and the previous icons
			// stay on screen.
			if( stageData.HiddenReward == false )
			{
				updateRewardList(stageData);
			}

			EXT_DungeonTitleText.text = Game.GameText.GetText(stageData.StringIndex);
			EXT_DungeonInfoText.text = string.Format("{0}"
			                                         , Game.GameText.GetText(stageData.GetDifficultStringIndex())
			                                         )
			;

			var information = IManager<UserManager>.Instance.Get<Game.User.Information>();

			// Carat cost is NeedCaratStart × DailyDungeonClearCount, then scaled by the event rate
			// in percent and rounded up. Example: 30 × 2 = 60; at rate 75, (4500 + 99) / 100 = 45;
			// at rate 150, (9000 + 99) / 100 = 90. A clear count of 0 gives a cost of 0.
			if( stageData.NeedCaratStart > 0 )
			{
				int caratStart = stageData.NeedCaratStart * information.DailyDungeonClearCount;
				
				if( information.ServerEventTotal != null 
				   && information.ServerEventTotal.EventCaratRate != 100 )
				{
					caratStart = (caratStart * information.ServerEventTotal.EventCaratRate + 99 ) / 100;
				}
				
				EXT_DungeonStaminaText.text = string.Format("{0}", caratStart );
				EXT_DungeonStaminaIcon.spriteName = "Cash";
			}
			else
			{
				int Stamina = stageData.Stamina;
				// The event rate is skipped when ServerEventTotal is null, when the rate is
				// exactly 100, or when ZoneIndex is 999. Rounding goes up: stamina 7 at rate 50
				// gives (350 + 99) / 100 = 4.
				if( information.ServerEventTotal != null 
				    && information.ServerEventTotal.EventStaminaRate != 100 && stageData.ZoneIndex != 999)
				{
					Stamina = (Stamina * information.ServerEventTotal.EventStaminaRate + 99 ) / 100;
				}
				EXT_DungeonStaminaText.text = Stamina.ToString();
				EXT_DungeonStaminaIcon.spriteName = "DungeonStaminaIcon";
			}
		}

		/// <summary>
		/// Destroys the previous reward objects, then looks up ViewStageinfo by the stage's Index.
		/// If the lookup finds nothing, it clears the reward and monster sprites and returns,
		/// leaving the money and EXP labels as they were.
		/// </summary>
		void updateRewardList(Stage stageData)
		{
			m_RewardList.Clear();
			foreach (GameObject obj in m_ObjList)
			{
				GameObject.Destroy(obj);
			}
			m_ObjList.Clear();

			Table.ViewStageinfo info = Table.Manager.Get<Table.ViewStageinfo>(stageData.Index);
			if (info == null)
			{
				Log.Write("StageReward Index Error : Index = " + stageData.RewardIndex);
				for (int i = 0; i < EXT_RewardItems.Length; ++i)
				{
					EXT_RewardItems[i].sprite2D = null;
					EXT_MonsterList[i].sprite2D = null;
				}
				return;
			}

			StageReward reward = Table.Manager.Get<Table.StageReward>(stageData.RewardIndex);
			EXT_RewardMoney.text = reward.Money.ToString();
			EXT_RewardEXP.text = reward.EXP.ToString();
			// Each Rates entry is handled by its Type. Type 1 scans every DraderexDrop row whose
			// Index matches Value01 and adds one icon per distinct unit face. Types 2 and 4 add
			// item and artifact icons, type 3 a fixed info icon, and type 5 a crystal icon. Other
			// types add nothing. Types 1–4 skip icon paths already listed, while type 5 adds an
			// icon each time it appears.
			for (int i = 0; i < reward.Rates.Length; i++)
			{
				if (reward.Rates[i].Type == 1 )
				{
					Table.DraderexDrop drop = null;
					foreach (var item in Table.Manager.GetTable<Table.DraderexDrop>().Elements)
					{
						var d = (Table.DraderexDrop)item.Value;
						if (d != null && d.Index == reward.Rates[i].Value01)
						{
							Table.Unit unit = Table.Manager.Get<Table.Unit>(d.DraderexIndex);
							if (unit != null)
							{
								if (m_RewardList.Contains(unit.FaceName))
								{
									// This continue moves to the next table row, not the next
									// Rates entry, so later matching drop rows are still checked.
									continue;
								}
								GameObject targetItem = GameObject.Instantiate(PrefabItem) as GameObject;
								targetItem.transform.parent = EXT_RewardGrid.transform;
								targetItem.transform.localScale = Vector2.one;
								targetItem.transform.localPosition = Vector3.zero;
								GUIRewardItem rItem = targetItem.GetComponent<GUIRewardItem>();
								rItem.SetItemInfo(unit.FaceName, false);
								m_RewardList.Add(unit.FaceName);
								m_ObjList.Add(targetItem);
							}
						}
					}
				}
				else if (reward.Rates[i].Type == 2)
				{
					Table.Item item = Table.Manager.Get<Table.Item>(reward.Rates[i].Value01);
					if (m_RewardList.Contains(item.IconName))
					{
						continue;
					}
					GameObject targetItem = GameObject.Instantiate(PrefabItem) as GameObject;
					targetItem.transform.parent = EXT_RewardGrid.transform;
					targetItem.transform.localScale = Vector2.one;
					targetItem.transform.localPosition = Vector3.zero;
					GUIRewardItem rItem = targetItem.GetComponent<GUIRewardItem>();
					rItem.SetItemInfo(item.IconName, false);
					m_RewardList.Add(item.IconName);
					m_ObjList.Add(targetItem);
				}
				else if (reward.Rates[i].Type == 3)
				{
					if (m_RewardList.Contains("Data/GUI/Icon/Item/info_icon2.png"))
					{
						continue;
					}
					GameObject targetItem = GameObject.Instantiate(PrefabItem) as GameObject;
					targetItem.transform.parent = EXT_RewardGrid.transform;
					targetItem.transform.localScale = Vector2.one;
					targetItem.transform.localPosition = Vector3.zero;
					GUIRewardItem rItem = targetItem.GetComponent<GUIRewardItem>();
					rItem.SetItemInfo("Data/GUI/Icon/Item/info_icon2.png", true);
					m_RewardList.Add("Data/GUI/Icon/Item/info_icon2.png");
					m_ObjList.Add(targetItem);
				}

				else if (reward.Rates[i].Type == 4)
				{
					Table.Artifact item = Table.Manager.Get<Table.Artifact>(reward.Rates[i].Value01);
					if (m_RewardList.Contains(item.IconRes))
					{
						continue;
					}

					GameObject targetItem = GameObject.Instantiate(PrefabItem) as GameObject;
					targetItem.transform.parent = EXT_RewardGrid.transform;
					targetItem.transform.localScale = Vector2.one;
					targetItem.transform.localPosition = Vector3.zero;
					GUIRewardItem rItem = targetItem.GetComponent<GUIRewardItem>();
					rItem.SetItemInfo(item.IconRes, false);
					m_RewardList.Add(item.IconRes);
					m_ObjList.Add(targetItem);
				}

				else if (reward.Rates[i].Type == 5)
				{
					GameObject targetItem = GameObject.Instantiate(PrefabItem) as GameObject;
					targetItem.transform.parent = EXT_RewardGrid.transform;
					targetItem.transform.localScale = Vector2.one;
					targetItem.transform.localPosition = Vector3.zero;
					GUIRewardItem rItem = targetItem.GetComponent<GUIRewardItem>();
					rItem.SetItemInfo("Data/GUI/Icon/Common/infinity_cristal.png", true );
					m_RewardList.Add("Data/GUI/Icon/Common/infinity_cristal.png");
					m_ObjList.Add(targetItem);
				}
			}
			
			// Once the grid is filled, the scroll view is reset, the grid is laid out, and the
			// drag amount is set to 0,0 so the list starts at its origin.
			EXT_ScollView.ResetPosition();
			EXT_RewardGrid.Reposition();
			EXT_ScollView.SetDragAmount(0.0f, 0.0f, false);

			//--------------------------------------------------
			for (int i = 0; i < EXT_RewardItems.Length; ++i)
			{
				// The loop runs over EXT_RewardItems.Length but indexes EXT_MonsterList and
				// info.MonsterIcon, so both must be at least that long. A null or empty path
				// clears the sprite.
				if (string.IsNullOrEmpty(info.MonsterIcon[i]))
				{
					EXT_MonsterList[i].sprite2D = null;
				}
				else
				{
					EXT_MonsterList[i].sprite2D = Game.SceneUtility.IconResource.CreateIconSprite(info.MonsterIcon[i]);
				}
			}
		}

		/// <summary>
		/// Create has to come first so slot components are bound. The formation keys are added with
		/// Add, so calling OnBegin a second time without clearing m_formation throws
		/// ArgumentException.
		/// </summary>
		public override void OnBegin()
		{
			Create();
			m_formation.Add(0, EXT_FormationPosition_1);
			m_formation.Add(1, EXT_FormationPosition_2);
			m_formation.Add(2, EXT_FormationPosition_3);
			m_formation.Add(3, EXT_FormationPosition_4);
			
			for( int i = 0; i < EXT_TeamTabSelect.Length; ++i )
			{
				//버튼으로 들어가도록 한다.
				IntIndex intIndex = EXT_TeamTabSelect[i].transform.parent.gameObject.AddComponent<IntIndex>();
				intIndex.Index = i;
			}

			for( int i = 0; i < EXT_RewardItems.Length; ++i )
			{
				EXT_RewardItems[i].gameObject.AddComponent<Game.GUI.TooltipComponent>();
			}

			// Both pools are registered before any UpdatePvPMenu or UpdateFriendList call can
			// request rows from them.
			UIPool.Pooling(POOL_PVP_BUFF_ITEM_ID, EXT_PvPBuffPrefabItem, null);
			UIPool.Pooling(FRIEND_POOL_ID, EXT_FriendPrefabItem, null);
			AddPacketReceiveEvent<Share.Packet.StoC.FriendGetList>(Share.Packet.UrlCollection.FriendGetList, OnFriendGetList);

			HideToolTip();
		}

		// 친구 목록을 받으면 도우미 목록을 채운다
		void OnFriendGetList()
		{
			// A null result from CheckDefaultPacket means the packet failed its check, and the
			// list is left untouched. The helper ID held by LogicStageStarter decides which row is
			// highlighted.
			if( CheckDefaultPacket<Share.Packet.StoC.FriendGetList>(Share.Packet.UrlCollection.FriendGetList) == null )
				return;
			LogicStageStarter starter = IManager<LogicManager>.Instance.Get2<LogicStageStarter>();
			UpdateFriendList(IManager<UserManager>.Instance.GetFriend().FriendListArray, starter.HelperFriendID);
		}

		/// <summary>
		/// Returns every existing row to the friend pool, then requests one row per friend, parents
		/// it to the grid at unit scale, activates and fills it, and files it under its FriendID.
		/// Highlighting happens before the grid is repositioned.
		/// </summary>
		public void UpdateFriendList(List<FriendData> friends, int selectedFriendID)
		{
			foreach( GUIStageStarterFriendItem old in m_friendTree.Values )
				UIPool.Return(FRIEND_POOL_ID, old.gameObject);
			m_friendTree.Clear();

			for( int i = 0; i < friends.Count; ++i )
			{
				FriendData friend = friends[i];
				GameObject obj = UIPool.Request(FRIEND_POOL_ID);
				GUIStageStarterFriendItem item = obj.GetComponent<GUIStageStarterFriendItem>();
				obj.transform.parent = EXT_FriendGrid.transform;
				obj.transform.localScale = Vector3.one;
				obj.SetActive(true);
				item.SetFriend(friend);
				m_friendTree.Add(friend.FriendID, item);
			}
			SelectFriend(selectedFriendID);
			EXT_FriendGrid.Reposition();
		}

		/// <summary>
		/// Highlights the row whose key equals friendID and clears all others. An unknown ID, such
		/// as 0 when no helper is chosen, leaves every row unhighlighted.
		/// </summary>
		public void SelectFriend(int friendID)
		{
			foreach( KeyValuePair<int, GUIStageStarterFriendItem> pair in m_friendTree )
				pair.Value.EXT_SelectBackGround.gameObject.SetActive(pair.Key == friendID);
		}

		public override void OnUpdate()
		{

		}

		/// <summary>
		/// Releases both pools. mPvPBuffItems and m_friendTree are not cleared here.
		/// </summary>
		public override void OnEnd()
		{
			UIPool.Release(POOL_PVP_BUFF_ITEM_ID);
			UIPool.Release(FRIEND_POOL_ID);
		}

		/// <summary>
		/// Show and ShowInfity pass true here. The array is the one borrowed from GUITeamSetting in
		/// Create, so that screen's buttons change too.
		/// </summary>
		private void SetActiveCharacterContentsButton( bool isActive )
		{
			for( int i = 0; i < EXT_CharacterSettingButton.Length; ++i )
			{
				EXT_CharacterSettingButton[i].SetActive(isActive);
			}
		}
	}
}

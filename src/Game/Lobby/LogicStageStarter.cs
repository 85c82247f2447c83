/*
 * Runs the team-selection screen shown before a stage starts. PushStageStarter stores the stage
 * type, contents index and stage index, then pushes this logic, and OnBegin replays them through
 * UpdateStage. UpdateStage picks the infinity-tower or common team use type and repairs an invalid
 * selected team. It then shows the stage or PvP menu and refreshes the team tabs, formation, the
 * five slots and the leader marks. m_selectTeamIndex is the team shown on screen and is written
 * back to the user's Team only by ApplyTeamIndex. Stage runs also reset the helper friend and
 * request the friend list.
 */
using Game.User;
using Game.Table;
using UnityEngine;
using Team = Game.User.Team;

namespace Game.Lobby
{
	public class LogicStageStarter : GameLogicIElement
	{
		/// <summary>
		/// Stage choice carried from SetStageData to OnBegin; StageType stays MAX until something
		/// sets it.
		/// </summary>
		public class StageData
		{
			public int			StageIndex;
			public int			ContentsIndex = 0;
			public E_StageType	StageType = E_StageType.MAX;
		}

		#region Valuable
		private GUIStarterStage m_uiTeamSetting;

		private int m_selectTeamIndex;

		/// <summary>
		/// Pressed is set from outside. While it is true, OnUpdate adds frame time to
		/// m_fPressedTime and shows the tooltip once the total reaches 0.1 seconds.
		/// </summary>
		public	bool			Pressed;
		private float			m_fPressedTime;
		private GUIDynamicTooltip m_uiTooltip;

		private long[] m_leaderIDList = new long[5];
		#endregion Valuable

		private StageData	m_stageData = new StageData();

		/// <summary>도우미로 고른 친구 (0 : 없음)</summary>
		public int HelperFriendID { get; private set; }

		#region GameLogicIElement
		public LogicStageStarter()
		{
			MyLogicState = LogicState.StageStarter;
		}
		#endregion

		/// <summary>
		/// Only PVP maps to the PVP game mode; every other stage type, infinity tower included, is
		/// treated as STAGE.
		/// </summary>
		public static Share.Const_GameMode.E_GameMode	ConvertStageTypeToGameMode(E_StageType t)
		{
			if ( t == E_StageType.PVP )
				return Share.Const_GameMode.E_GameMode.PVP;
			return Share.Const_GameMode.E_GameMode.STAGE;
		}

		public void SetStageData(E_StageType type, int contentsindex, int stageindex)
		{
			m_stageData.StageType = type;
			m_stageData.ContentsIndex = contentsindex;
			m_stageData.StageIndex = stageindex; 

			// For normal stages the table stage is recorded as the cyberworld's NewStage, unless
			// its ZoneIndex is 999.
			if(type == E_StageType.NORMAL)
			{
				Cyberworld cyber = IManager<UserManager>.Instance.GetCyberworld();
				Stage stageinfo = Manager.Get<Stage>( stageindex );

				if( stageinfo.ZoneIndex != 999 )
					cyber.NewStage = stageinfo;
			}
		}

		public void SetTooltip(int nIndex, float fPosX, float fPosY, float fDiffX, float fDiffY)
		{
			m_uiTeamSetting.SetTooltip(nIndex, fPosX, fPosY, fDiffX, fDiffY);
		}
		public void HideToolTip()
		{
			m_uiTeamSetting.HideToolTip();
		}

		public float GetPressTime() { return m_fPressedTime; }
		public void ResetPressTime() { m_fPressedTime = 0; }

		public int SelectTeamIndex { get { return m_selectTeamIndex; } }

		#region GameLogicIElement

		public override void OnBegin()
		{
			m_uiTeamSetting = GetGUIElement<GUIStarterStage>();

			UpdateStage();
		}

		public override void OnUpdate()
		{
			// After the 0.1 second threshold, ShowTooltip is called again every frame until
			// Pressed turns false or ResetPressTime sets the counter back to zero.
			if (Pressed)
			{
				m_fPressedTime += Time.deltaTime;
				if (m_fPressedTime >= 0.1f)
				{
					m_uiTeamSetting.ShowTooltip();
				}
			}
		}

		public override void OnEnd()
		{
			RemoveGUIElement();
		}
		#endregion

		public void ShowInfinity()
		{
			m_uiTeamSetting.ShowInfity();
		}

		public void Show()
		{
			m_uiTeamSetting.Show();
			GUIDailyDungeon daily = GetGUIElement<GUIDailyDungeon>();
			// The daily dungeon GUI is hidden only when its root object is active.
			if(daily.EXT_UIDailyDungeon.activeSelf)
			{
				daily.Hide();
			}
		}
		public void Hide()
		{
			m_uiTeamSetting.Hide();
			// Hiding resets the shown team to index 0, so the next show starts from the first
			// team.
			m_selectTeamIndex = 0;
		}

		// 친구 한 명을 도우미로 고른다 (다시 누르면 해제)
		public void SelectHelper(int friendID)
		{
			// Choosing the current helper again toggles it off to 0, meaning no helper. For
			// example, with helper 12, SelectHelper(12) gives 0, while SelectHelper(7) gives 7.
			HelperFriendID = HelperFriendID == friendID ? 0 : friendID;
			m_uiTeamSetting.SelectFriend(HelperFriendID);
		}

		/// <summary>
		/// Replays the stored stage data that SetStageData filled before the push.
		/// </summary>
		private void UpdateStage()
		{
			UpdateStage( m_stageData.StageType, m_stageData.ContentsIndex, m_stageData.StageIndex );	
		}

		public void UpdateStage( E_StageType stageType, int contentsIndex, int stageIndex )
		{
			if(stageType == E_StageType.INFINITYTOWER)
			{
				m_uiTeamSetting.UpdateTeamSelectTabState(eTeamUseType.TS_INFINITY);
			}
			else
			{
				m_uiTeamSetting.UpdateTeamSelectTabState(eTeamUseType.TS_COMMON);
			}
			
			// The passed values overwrite the stored stage data and the GUI's SavedStageIndex, so
			// later calls such as ShowTeamUnit read the same stage.
			m_stageData.StageType = stageType;
			m_stageData.ContentsIndex = contentsIndex;
			m_stageData.StageIndex = stageIndex;
			m_uiTeamSetting.SavedStageIndex = stageIndex;

			//최초에는 무한타워 제외하고 시작
			eTeamUseType type = eTeamUseType.TS_COMMON;
			if (stageType == E_StageType.INFINITYTOWER)
				type = eTeamUseType.TS_INFINITY;

			Team team = IManager<UserManager>.Instance.GetTeam();

			//무한타워진입 시점에서 해당 인덱스가 잘못되서 있을경우 보정
			if(team.IsInvalid(type))
			{ team.ReStoreSelectTeam(type); }

			// The shown team starts as the team the user last saved for this use type.
			m_selectTeamIndex = team.GetSelectTeamIndex(type);

			Share.Const_GameMode.E_GameMode gamemode = ConvertStageTypeToGameMode(stageType);
			m_uiTeamSetting.UpdateStartMenuType(gamemode);

			if (stageType == E_StageType.INFINITYTOWER)
			{
				m_uiTeamSetting.ShowInfity();
			}
			else
			{
				m_uiTeamSetting.Show();
			}

			// Infinity tower also maps to STAGE, so it too loads stage info and requests the
			// helper list; only PVP takes the PvP menu branch.
			if (gamemode == Share.Const_GameMode.E_GameMode.STAGE)
			{
				Stage stageinfo = Manager.Get<Stage>(stageIndex);
				m_uiTeamSetting.UpdateStage(stageinfo);
				HelperFriendID = 0;
				TORROVEL.SingleMonoBehaviour<Game.Network.Http>.Instance.Send(new Share.Packet.CtoS.FriendGetList(), true, null);	// 도우미 목록
			}
			else if (gamemode == Share.Const_GameMode.E_GameMode.PVP)
			{
				m_uiTeamSetting.UpdatePvPMenu();
			}

			// UpdateTeamSlot enables only the tabs of unlocked teams, and UpdateTeamSetting then
			// clears the slot buttons, loads the selected team and redraws its leader marks.
			UpdateTeamSlot(type);
			UpdateTeamSetting(type);

			m_uiTeamSetting.SetDeathAndSkillIcon(stageIndex);
		}

		private void UpdateTeamSetting(eTeamUseType UseType)
		{
			SelectClear();
			UpdateTeam(UseType, m_selectTeamIndex);
			ShowTeamUnit();
		}

		private void SelectClear()
		{
			HideAllCharacterContentsButton();
		}

		/// <summary>
		/// Loads the formation and all five slots of teamIndex for the use type, then marks that
		/// tab in the GUI. It assumes SlotInfo holds at least five entries.
		/// </summary>
		private void UpdateTeam(eTeamUseType UseType, int teamIndex)
		{
			m_selectTeamIndex = teamIndex;
				
			Game.User.Team team = IManager<UserManager>.Instance.GetTeam();
			TeamInformation information = team.GetTeam(UseType, m_selectTeamIndex);

			// m_selectTeamIndex is assigned above before this call, because UpdateTeamFormation
			// and UpdateDraderexSlot read the team through it rather than through teamIndex.
			UpdateTeamFormation(UseType, team.GetFormationIndex(UseType, teamIndex));

			for (int i = 0; i < 5; ++i)
			{
				UpdateDraderexSlot(UseType, i, information.SlotInfo[i]);
			}

			m_uiTeamSetting.StartTeamTabButton(UseType, m_selectTeamIndex);
		}

		private void UpdateTeamSlot(eTeamUseType UseType)
		{
			Team team = IManager<UserManager>.Instance.GetTeam();
			for (int i = 0; i < 5; ++i)
			{
				// Every tab is disabled first and re-enabled only when its team state is UNLOCK.
				m_uiTeamSetting.EnableTeamTabButton(i, false);

				TeamInformation information = team.GetTeam(UseType, i);
				if (information.TeamState == E_TeamState.UNLOCK)
				{
					m_uiTeamSetting.EnableTeamTabButton(i, true);
				}
			}
		}

		private void UpdateDraderexSlot(eTeamUseType UseType, int slot, DraderexItem draderex)
		{
			Team team = IManager<UserManager>.Instance.GetTeam();
			TeamInformation information = team.GetTeam(UseType, m_selectTeamIndex);

			// A slot is drawn as leader when its number equals the team's LeaderSlotIndex.
			bool leader = information.LeaderSlotIndex == slot ? true : false;

			m_uiTeamSetting.SetActiveLeaderMark(slot, leader);

			if (draderex == null)
			{
				// An empty slot is drawn with zero ID, index and cost and no leader skill icon.
				m_uiTeamSetting.SetDraderexSlot(UseType,slot, 0, 0, 0, leader, string.Empty);
			}
			else
			{
				LeaderSkill skill = draderex.LeaderSkill;
				if (null == skill)
				{
					m_uiTeamSetting.SetDraderexSlot(UseType, 
						slot, draderex.ID, draderex.Data.Index, draderex.Data.Cost, leader, string.Empty);
				}
				else
				{
					m_uiTeamSetting.SetDraderexSlot(UseType, 
						slot, draderex.ID, draderex.Data.Index, draderex.Data.Cost, leader, skill.LeaderSkillIconPath);
				}
			}
		}

		/// <summary>
		/// Reads the user's level for this formation, looks up the Formation row for that level and
		/// shows its front and rear attack and defense divided by 100 in text 20. For example, a
		/// FrontATK of 150 shows as 1.5. The team is read at m_selectTeamIndex, so that must
		/// already point at the intended team.
		/// </summary>
		public void UpdateTeamFormation(eTeamUseType UseType, int formationIndex)
		{
			Team team = IManager<UserManager>.Instance.GetTeam();
			TeamInformation information = team.GetTeam(UseType, m_selectTeamIndex);
	
			BatchList list = IManager<UserManager>.Instance.Get<BatchList>();
			BatchInfo info = list.GetFormationByType(formationIndex);
			int formationLevel = info.FormationLevel;

			TeamBatch batch = Manager.Get<TeamBatch>(formationIndex);
			Formation formation = Manager.Get<Formation>(batch.Index,formationLevel);

			DraderexItem draderex = information.SlotInfo[information.LeaderSlotIndex];
			
			string str2 = string.Format(GameText.GetText(20), (float)formation.FrontATK / 100.0f, (float)formation.FrontDEF / 100.0f, (float)formation.RearATK / 100.0f, (float)formation.RearDEF / 100.0f);

			// With no unit in the leader slot, or a leader whose LeaderSkillIndex is 0, the leader
			// skill panel is cleared; the information text is the same in both branches.
			if (draderex == null || draderex.Data.LeaderSkillIndex == 0) 
			{
				m_uiTeamSetting.SettingLeaderSkill(null);
				m_uiTeamSetting.SettingTeamInformationText(GameText.GetText(batch.ValueText1), str2);
			} 
			else 
			{
				m_uiTeamSetting.SettingLeaderSkill(draderex.LeaderSkill);
				m_uiTeamSetting.SettingTeamInformationText(GameText.GetText(batch.ValueText1), str2);
			}
			
			m_uiTeamSetting.SettingTeamFormationIcon(formationIndex, formation.Level);
			m_uiTeamSetting.SetTeamFormation(formationIndex);
			m_uiTeamSetting.SetFormationName(batch.NameStringIndex);
		}

		#region Show/ Hide Character Contents Button
		private void ShowTeamUnit()
		{
			m_uiTeamSetting.AllHideLeaderMark();

			Game.User.Team team = IManager<UserManager>.Instance.GetTeam();
			// The use type here comes from the stored stage type, not from a parameter, so stage
			// data must match the team being shown.
			TeamInformation information = team.GetTeam(m_stageData.StageType == E_StageType.INFINITYTOWER ? eTeamUseType.TS_INFINITY : eTeamUseType.TS_COMMON, m_selectTeamIndex);

			for (int i = 0; i < 5; ++i)
				m_uiTeamSetting.SetActiveLeaderMark(i, information.IsLeader(i));
		}

		/// <summary>
		/// Hides all four kinds of per-slot buttons on all five slots, along with every leader
		/// mark.
		/// </summary>
		private void HideAllCharacterContentsButton()
		{
			HideLeaderSelectButton();
			HidePositionSelectButton();
			HidePositionSwapButton();
			HideRemoveButton();
			m_uiTeamSetting.AllHideLeaderMark();
		}

		public void HideLeaderSelectButton()
		{
			for (int i = 0; i < 5; ++i)
				m_uiTeamSetting.SetActiveLeaderSelectButton(i, false);
		}

		public void HidePositionSelectButton()
		{
			for (int i = 0; i < 5; ++i)
				m_uiTeamSetting.SetActivePositionSelectButton(i, false);
		}

		public void HidePositionSwapButton()
		{
			for (int i = 0; i < 5; ++i)
			{				
				m_uiTeamSetting.SetActivePositionChangetButton(i, false);
				m_uiTeamSetting.SetActivePositionSwapButton(i, false);
			}
		}

		public void HideRemoveButton()
		{
			for (int i = 0; i < 5; ++i)
				m_uiTeamSetting.SetActiveRemoveButton(i, false);
		}
		#endregion
		public int GetCurrentTeam()
		{
			return m_selectTeamIndex;
		}
		/// <summary>
		/// This is the one place the shown team is saved back as the user's selected team for
		/// UseType.
		/// </summary>
		public void ApplyTeamIndex(eTeamUseType UseType)
		{
			Team team = IManager<UserManager>.Instance.GetTeam();
			team.SetSelectTeamIndex(UseType,m_selectTeamIndex);
		}
		public StageData GetStageData() { return m_stageData; }

		/// <summary>
		/// Any team state other than LOCK counts as open.
		/// </summary>
		public bool IsOpenTeam(eTeamUseType UseType, int teamSlot) 
		{
			Team team = IManager<UserManager>.Instance.GetTeam();
			TeamInformation information = team.GetTeam(UseType, teamSlot);
			if (information.TeamState == E_TeamState.LOCK) 
			{
				return false;
			}
			
			return true;
		}
		/// <summary>
		/// Switches the shown team to teamIndex without saving it, redrawing the formation, slots
		/// and leader marks but leaving tab enablement unchanged.
		/// </summary>
		public void SelectTabByTeamIndex(eTeamUseType UsetType, int teamIndex)
		{
			m_selectTeamIndex = teamIndex;
			SelectClear();
			UpdateTeam(UsetType, m_selectTeamIndex);
			ShowTeamUnit();
		}

		/// <summary>
		/// Stage data is stored on the logic instance before the push, so it is in place for
		/// UpdateStage when OnBegin runs.
		/// </summary>
		public static void									PushStageStarter( E_StageType type, int contentsIndex, int stageIndex )
		{
			LogicStageStarter	logic = IManager<LogicManager>.Instance.Get2<LogicStageStarter>();
			logic.SetStageData(type, contentsIndex, stageIndex);
			IManager<LogicManager>.Instance.PushGameLogic<LogicStageStarter>(logic, true);

		}
	}
}

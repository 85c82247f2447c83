/*
 * Drives the lobby team-formation screen. For each team use type it tracks the selected team tab,
 * edits that team's slots, leader and formation through the shared Team model, and pushes each
 * change to the GUITeamSetting view. UpdateTeam is the central refresh: it stores the selected
 * index, points SelectTeam at that team and redraws the formation and every slot, so most editing
 * methods call it afterwards and depend on SelectTeam being set. Edits raise per-team IsUpdateTeam
 * flags held in a static record per use type. SaveCurrentTeamSetting snapshots the teams before
 * editing, and CheckChangedTeamSetting later rebuilds a snapshot, compares it, sends a packet over
 * Http when it differs and clears the flags. RestoreTeamSettingAll instead rolls the model back to
 * the previous snapshot.
 */
using UnityEngine;
using System.Collections.Generic;

using Share;
using Share.Packet;
using Share.Packet.CtoS;
using Game.Network;
using Game.User;
using BatchInfo = Game.User.BatchInfo;
using LeaderSkill = Game.Table.LeaderSkill;

namespace Game.Lobby
{
	// 팀교체 UI
	public class TeamSetting : GameLogicIElement
	{
		public TeamSetting()
		{
			MyLogicState = LogicState.DigiAssign;
		}

		/// <summary>
		/// Slot chosen as the first half of a two-step swap in PositionSwap; -1 means no swap is
		/// pending. Only SelectClear sets it back to -1.
		/// </summary>
		private int m_slotIndex = -1;

		/// <summary>
		/// Current interaction mode of the slot buttons (formation list, remove, leader, position,
		/// swap or NONE); each Show and Hide method below sets it.
		/// </summary>
		private E_TeamSettingState m_state;
		/// <summary>
		/// View, Team model and inventory are all fetched in OnBegin, so every other method depends
		/// on OnBegin having run first.
		/// </summary>
		private GUITeamSetting m_uiTeamSetting;
		private Inventory m_inventory;
		private Team m_team;

		//--[PROPERTY]현재 선택된 팀 오픈타입
		//--[HISTORY]2014-12-12 일반/무한 팀 구분 추가
		private eTeamUseType mCurTeamUseType;

		/// <summary>
		/// Latest snapshot per use type of every non-empty team (team ID, batch, leader slot and a
		/// slot-to-ID map). SaveCurrentTeamSetting builds it, and CheckChangedTeamSetting replaces
		/// it with a new object when it finds a change.
		/// </summary>
		private Dictionary< eTeamUseType, TeamSettingDraderex > m_CurTeamSetting = new Dictionary<eTeamUseType, TeamSettingDraderex>();
		/// <summary>
		/// Snapshot that RestoreTeamSettingAll rolls back to. SaveCurrentTeamSetting stores here
		/// the same object it then refills in m_CurTeamSetting, so both keys refer to one instance
		/// until CheckChangedTeamSetting assigns a new one.
		/// </summary>
		private Dictionary< eTeamUseType, TeamSettingDraderex > m_prevTeamSetting = new Dictionary<eTeamUseType, TeamSettingDraderex>();
		/// <summary>
		/// Keyed by team index. Each list holds one entry per open slot in slot order, with the
		/// unit index or 0 for an empty slot, so list position j is slot j.
		/// </summary>
		public Dictionary < int, CurUnitInfoList > m_CurUnitInfo = new Dictionary<int, CurUnitInfoList>();
		/// <summary>
		/// Formation last drawn by UpdateTeamFormation; ExecuteFormationIndex commits it to the
		/// selected team.
		/// </summary>
		private int m_formationIndex;

		private bool m_isChangeTeamDraderex;
		private bool m_isStrengthen;

		public bool IsChangeTeamPos;
		public bool IsTeamBatch;

		//--[PROPERTY]팀 	
		//--[HISTORY] 2014-07-29 키값도 변경 여부를 체크 하기 위해 static define
		private static TeamSettingRegistData[] mTeamSelectSaveData = { new TeamSettingRegistData(), new TeamSettingRegistData() };


		//===========================================
		// 팀 정보 반환
		//===========================================
		//--[HISTORY] 2014-01-27 팀 반영 방식 변경 [기존 SelectTeamIndex -> UnitUseType별 별도의 SelectTeamIndex로 편성]
		private TeamInformation SelectTeam { get; set; }
		/// <summary>
		/// Returns the team that UpdateTeam, ReStoreTeam or OnBegin last fetched from the Team
		/// model.
		/// </summary>
		public TeamInformation GetTeamInfo()
		{
			return SelectTeam;
		}

		//--[STEP]현재 편성된 팀용 데이터
		//--[HISTORY] 2014-007-29 팀 데이터 서버 결과 처리 후 정보를 보관해서 선택 여부를 체크 하도록 public static 은 다른 데이터에서도 제공 ( mTeamSelectSaveData )
		public static TeamSettingRegistData GetSavedTeamUseData( eTeamUseType UseType )
		{
			// The static array has two entries shared by every instance and is indexed by the enum
			// value; a type at or past COUNT returns null.
			int index = (int)UseType;
			if(index >= (int)eTeamUseType.COUNT)
				return null;

			return mTeamSelectSaveData[index];
		}


		//--[STEP]멤버변수 허용
		//--[HISTORY] 2014-01-27 팀 반영 방식 변경 [기존 SelectTeamIndex -> UnitUseType별 별도의 SelectTeamIndex로 편성]
		public void SetCurTeamUseType( eTeamUseType UseType ) { mCurTeamUseType = UseType; }
		/// <summary>
		/// Type used by the parameterless CheckChangedTeamSetting and by UpdateCurrentUseTeam.
		/// </summary>
		public eTeamUseType GetCurTeamUseType() { return mCurTeamUseType; }


		public E_TeamSettingState State { get { return m_state; } }
		public int FormationType { get { return m_formationIndex; } }
		/// <summary>
		/// Inventory unit currently picked for placement; CheckEqualHasType reads its type and
		/// SelectClear resets it to null.
		/// </summary>
		public DraderexItem SelectInvenDraderex { get; set; }

		public void RestoreTeamSettingAll( eTeamUseType UseType )
		{
			// Does nothing until SaveCurrentTeamSetting has stored a rollback snapshot for this
			// type.
			if(!m_prevTeamSetting.ContainsKey(UseType))
				return;

			TeamSettingDraderex PrevTeamSetting = m_prevTeamSetting[UseType];

			// The type's registrations are cleared and its team objects recreated before the saved
			// values are written back, so any slot absent from the snapshot ends up empty.
			Team ServerTeamData = UserManager.Instance.GetTeam();
			//--[STEP]이전 부적합 데이터 초기화후 TeamTable을 기준으로 팀생성후 체크
			//--[HISTORY] 2014-01-27 팀 TeamTable 기준으로 재생성
			ServerTeamData.ClearDraderexRegistTeam( UseType );
			ServerTeamData.CreateTeamInformation( UseType );

			//--[STEP]이전 팀정보 복귀
			for(int i = 0; i < PrevTeamSetting.ListTeamInfo.Count; i++)
			{
				// Teams that were entirely empty were never added to the snapshot, so they keep
				// their freshly created state.
				Share.Packet.TeamInfo info = PrevTeamSetting.ListTeamInfo[i];
				if(info == null)
					continue;
				
				//--[STEP]팀별 편성변경 정보 업데이트
				//--[HISTORY] 2014-01-27 팀 UnitUseType기반 팀편성 분리
				ServerTeamData.SetTeamID(UseType, info.TeamIndex, (int)info.TeamID);
				ServerTeamData.SetBatch(UseType, info.TeamIndex, info.BatchIndex);
				ServerTeamData.SetLeaderSlot(UseType, info.TeamIndex, info.LeaderSlotIndex);
				
				
				foreach(KeyValuePair< int, int >slotOne in info.DictionarySlotDraderex)
				{
					// Slot values in the snapshot are unit IDs stored as int, and each one passes
					// through TeamParse.Parse before it is set.
					ServerTeamData.SetDraderex(UseType, info.TeamIndex, slotOne.Key, TeamParse.Parse(slotOne.Value));
				}
			}
			

			
			//--[STEP]이전편성정보 복귀
			if(!m_CurTeamSetting.ContainsKey(UseType))
				m_CurTeamSetting.Add(UseType, m_prevTeamSetting[UseType]);
			else 
				m_CurTeamSetting[UseType] = m_prevTeamSetting[UseType];
			
			//--[STEP]현재 팀 정보 업데이트//--[NOTE]편성None 케이스등 캐릭터 컨트롤 상태 확정
			UpdateTeam( UseType );
		}

		
		//--[STEP]확인팝업에서 체크할때
		public bool CheckChangedTeamSetting()
		{
			//--[STEP]현재 오픈 타입 기준으로 
			//--[NOTE] 기존 UnitUseType 인자 없은 타입 
			eTeamUseType UseType = GetCurTeamUseType();
			// Uses the type last given to SetCurTeamUseType and sends the update packet if
			// anything changed.
			return CheckChangedTeamSetting(UseType);
		}
		
		//--[STEP]출정진형잠금에서 체크할때
		public bool CheckChangedTeamSetting( eTeamUseType UseType, bool sendpacket = true )
		{
			// Returns true when nothing changed. UseType must already have an entry in
			// m_CurTeamSetting, so SaveCurrentTeamSetting or RestoreTeamSettingAll must have run
			// for that type; otherwise the dictionary lookup throws.
			bool isSame = true;
			// Builds a fresh snapshot of the current model in the same shape
			// SaveCurrentTeamSetting uses.
			TeamSettingDraderex home = new TeamSettingDraderex();
			BatchList list = UserManager.Instance.GetBatchList();

			TeamSettingDraderex before = m_CurTeamSetting[UseType];
			for(int i = 0 ; i < (int)eTeam.OPEN_TEAM_COUNT ; ++i)
			{
				TeamInformation info = GetTeam(UseType, i);

				// Array.Find with a non-null predicate returns null only when every slot is empty,
				// so all-empty teams are left out of the snapshot.
				if (System.Array.Find(info.SlotInfo, a=>a!=null) == null) continue;

				Share.Packet.TeamInfo teamInfo = new Share.Packet.TeamInfo();
				BatchInfo batch = null;
				// The batch lookup only feeds the consistency log; the snapshot takes BatchIndex
				// straight from the team.
				if (list.Batch.ContainsKey(info.BatchIndex))
					batch = list.Batch[info.BatchIndex];
				if (batch != null)
					if (batch.BatchIndex != info.BatchIndex)
						Debug.LogError(string.Format(" TeamSettingUpdate() BatchIndex Invalid!!  User.TeamInformation info = {0}   User.BatchInfo = {1}", info.BatchIndex, batch.BatchIndex));

				teamInfo.TeamID = info.TeamID;
				teamInfo.TeamIndex = i;
				teamInfo.BatchIndex = info.BatchIndex;
				teamInfo.LeaderSlotIndex = info.LeaderSlotIndex;
				
				// Only filled slots below OPEN_DECK_COUNT are recorded, as slot index mapped to
				// the unit ID cast to int.
				for(int j = 0 ; j < (int)eSlot.OPEN_DECK_COUNT ; ++j)
				{
					if (info.SlotInfo[j] == null) continue;
					teamInfo.DictionarySlotDraderex.Add(j, (int)info.SlotInfo[j].ID);
				}
				home.ListTeamInfo.Add(teamInfo);
			}

			// A different number of non-empty teams means a team was filled or emptied. That
			// counts as a change without comparing any slots.
			if (home.ListTeamInfo.Count != before.ListTeamInfo.Count)
			{
				// Common teams are sent as the whole snapshot. Infinity sends one SetDraderex
				// built from the first recorded team's leader, batch and slots. With sendpacket
				// false, only local state is updated.
				if (UseType == eTeamUseType.TS_COMMON)
				{
					if (sendpacket)
						Http.Instance.Send(home, true);
				}
				else if (UseType == eTeamUseType.TS_INFINITY)
				{
					if (sendpacket)
					{
						Share.Packet.CtoS.SetDraderex send = new Share.Packet.CtoS.SetDraderex();
						send.LeaderSlotIndex = home.ListTeamInfo[0].LeaderSlotIndex;
						send.BatchIndex = home.ListTeamInfo[0].BatchIndex;
						send.DicSlotDraderex = home.ListTeamInfo[0].DictionarySlotDraderex;

						Http.Instance.Send(send, true);
					}
				}

				before = home;
				// The rebuilt snapshot replaces the stored one, and the change flags are cleared
				// before false is returned.
				m_CurTeamSetting[UseType] = before;
				isSame = false;
				ClearUpdateCheck(UseType);

				return isSame;
			}
			
			// Starts from the == comparison of the two snapshots; the loop below can only turn the
			// result false.
			isSame = (home == before);

			
				
			// Second pass compares unit indices slot by slot against the lists recorded at save
			// time, over the first six slots. Example: slot 2 of team 0 was saved with index 1001
			// and now holds a unit whose Index() is 1002, so isSame becomes false and both loops
			// stop. Slots that are now empty are skipped, and teams absent from m_CurUnitInfo are
			// not compared.
			for(int i = 0 ; i < (int)eTeam.OPEN_TEAM_COUNT ; ++i)
			{
				TeamInformation info = GetTeam(UseType, i);
				
				if (System.Array.Find(info.SlotInfo, a => a != null) == null) continue;
				if (m_CurUnitInfo.ContainsKey(i))
				{
					for(int j=0;j<6;j++)
					{
						if(info.SlotInfo[j] == null)
						{
							continue;
						}
						else
						{
							if(m_CurUnitInfo[i].m_CurUnitInfoList[j].m_nDraderexIndex != info.SlotInfo[j].Index())
							{
								isSame = false;
								break;
							}
							else
							{
								continue;
							}
						}
					}
				}
				if(!isSame)
					break;
			}
			// On a change, the same packet is chosen by type as above and the rebuilt snapshot
			// replaces the stored one. The flags are cleared on both outcomes.
			if (!isSame)
			{
				if (UseType == eTeamUseType.TS_COMMON)
				{
					if (sendpacket)
						Http.Instance.Send(home, true);
				}
				else if (UseType == eTeamUseType.TS_INFINITY)
				{
					if (sendpacket)
					{
						Share.Packet.CtoS.SetDraderex send = new Share.Packet.CtoS.SetDraderex();
						send.LeaderSlotIndex = home.ListTeamInfo[0].LeaderSlotIndex;
						send.BatchIndex = home.ListTeamInfo[0].BatchIndex;
						send.DicSlotDraderex = home.ListTeamInfo[0].DictionarySlotDraderex;

						Http.Instance.Send(send, true);
					}
				}
				before = home;
				m_CurTeamSetting[UseType] = before;
			}
			ClearUpdateCheck(UseType);
			return isSame;
		}
		
		//--[STEP]현재 팀 저장
		public void SaveCurrentTeamSetting( eTeamUseType UseType )
		{
			// Creates an empty snapshot the first time a type is saved.
			if (!m_CurTeamSetting.ContainsKey(UseType))
				m_CurTeamSetting.Add(UseType, new TeamSettingDraderex());
			
			TeamSettingDraderex before = 
				m_CurTeamSetting[UseType];
			// The rollback entry and the current entry now share this object, so the Clear and
			// refill below change both.
			m_prevTeamSetting[UseType] = before;
			before.ListTeamInfo.Clear();
			// The dictionary is keyed only by team index, so saving one use type also drops the
			// unit lists recorded for the other.
			m_CurUnitInfo.Clear();
			BatchList list = UserManager.Instance.Get<BatchList>();
			for(int i = 0 ; i < (int)eTeam.OPEN_TEAM_COUNT ; ++i)
			{
				TeamInformation info = 
					GetTeam(UseType, i);
				// Teams without any unit get neither a snapshot entry nor a unit list.
				if (System.Array.Find(info.SlotInfo, a => a !=null) == null) continue;

				Share.Packet.TeamInfo teamInfo = new Share.Packet.TeamInfo();
				CurUnitInfoList CurUnitList = new CurUnitInfoList();
				BatchInfo batch = null;
				if (list.Batch.ContainsKey(info.BatchIndex))
					batch = list.Batch[info.BatchIndex];
				if (batch != null) 
					if (batch.BatchIndex != info.BatchIndex) 
						Debug.LogError(string.Format(" TeamSettingUpdate() BatchIndex Invalid!!  User.TeamInformation info = {0}   User.BatchInfo = {1}", info.BatchIndex, batch.BatchIndex));
				teamInfo.TeamID = info.TeamID;
				teamInfo.TeamIndex = i;
				teamInfo.BatchIndex = info.BatchIndex;
				teamInfo.LeaderSlotIndex = info.LeaderSlotIndex;
				
				for(int j = 0 ; j < (int)eSlot.OPEN_DECK_COUNT ; ++j)
				{
					if(info.SlotInfo[j] == null)
					{
						// Empty slots still get an entry with index 0 so each list keeps one
						// position per slot, while the snapshot's slot map holds only filled
						// slots.
						CurUnitInfo curInfo = new CurUnitInfo(j,0);
						CurUnitList.m_CurUnitInfoList.Add(curInfo);
						continue;
					}
					teamInfo.DictionarySlotDraderex.Add(j, (int)info.SlotInfo[j].ID);
					
					
					// The unit list records Index() where the snapshot records the ID, and the
					// second pass of CheckChangedTeamSetting compares by Index().
					CurUnitInfo curInfo2 = new CurUnitInfo(j, info.SlotInfo[j].Index());
					
					CurUnitList.m_CurUnitInfoList.Add(curInfo2);
				}
				m_CurUnitInfo.Add(i,CurUnitList);
				before.ListTeamInfo.Add(teamInfo);
			}
		}


		//===========================================
		// 출력중 ?
		//===========================================
		public bool IsShow { get { return m_uiTeamSetting.gameObject.activeSelf; } }

		//===========================================
		// 선택된 팀번호
		//===========================================
		public int SelectTeamIndex(eTeamUseType UseType)
		{
			// Index of the tab shown on screen. It can differ from the index applied in the Team
			// model until ApplyTeamIndex commits it.
			return GetSavedTeamUseData(UseType).SelectTeamIndex;
		}


		//===========================================
		// 팀 디지몬 변경(대기실에서의 기능)
		//===========================================
		public bool IsChangeTeamDraderex { get { return m_isChangeTeamDraderex; } set { m_isChangeTeamDraderex = value; } }
		
		
		//===========================================
		// 팀 강화(대기실에서의 기능)
		//===========================================
		public bool IsStrengthen { get { return m_isStrengthen; } set { m_isStrengthen = value; } }


		//===========================================
		// 출력 상태
		//===========================================
		public void Show()
		{
			m_uiTeamSetting.Show();
		}


		//===========================================
		// 숨김 상태
		//===========================================
		public void Hide()
		{
			// Hiding also closes the formation list, clears any pending selection and slot
			// buttons, and leaves the state at NONE.
			m_uiTeamSetting.Hide();
			HideFormationList();
			SelectClear();
		}


		//===========================================
		// 랜더 On/Off
		//===========================================
		public void SetRenderActive(bool isActive)
		{
		}


		//===========================================
		// 진형 리스트 보이기
		//===========================================
		public void ShowFormationList()
		{
			BatchList list = IManager<UserManager>.Instance.Get<BatchList>();
			m_uiTeamSetting.ShowFormationList();

			// Marks the formation picker as the active mode.
			m_state = E_TeamSettingState.FORMATION;
		}


		//===========================================
		// 인벤토리 보이기.
		//===========================================
		public void ShowInventoryList()
		{
			Inventory inv = IManager<LogicManager>.Instance.Get<Inventory>();
			inv.Show();
			inv.InventoryUpdate();
		}


		//===========================================
		// 진형 리스트 숨기기
		//===========================================
		public void HideFormationList()
		{
			// Closing the formation list returns the mode to NONE whatever it was before.
			m_uiTeamSetting.HideFormationList();
			m_state = E_TeamSettingState.NONE;
		}


		//===========================================
		// 팀 번호로 선택 
		//===========================================
		public void SelectTabByTeamIndex(eTeamUseType UseType, int teamIndex)
		{
			// Records the tab as selected for the type, drops any pending selection, then redraws
			// that team.
			GetSavedTeamUseData(UseType).SelectTeamIndex = teamIndex;
			SelectClear();
			UpdateTeam(UseType, teamIndex);
		}


		//===========================================
		// 팀 정보 반환
		//===========================================
		public TeamInformation GetTeam( eTeamUseType UseType, int index)
		{
			return m_team.GetTeam(UseType, index);
		}


		//===========================================
		// 팀 변경 확인 초기화
		//===========================================
		//--[HISTORY] 2014-01-27 팀 UnitUseType별 처리로 변경
		public void ClearUpdateCheck(eTeamUseType UseType)
		{
			// Clears the per-team change flags for every open team of the type.
			for(int i = 0 ; i < (int)eTeam.OPEN_TEAM_COUNT ; ++i)
			{
				GetSavedTeamUseData(UseType).IsUpdateTeam[i] = false;
			}
		}


		//===========================================
		// 디지몬 변경
		//===========================================
		public void ChangeDraderex(eTeamUseType UseType,  DraderexItem draderex)
		{
			// Every slot in every open team that holds a unit with this ID is refreshed with the
			// inventory's current item for that ID. A slot is skipped when the inventory has no
			// item with that ID.
			for(int i = 0 ; i < (int)eTeam.OPEN_TEAM_COUNT ; ++i)
			{
				for (int j = 0; j < (int)eSlot.OPEN_DECK_COUNT; ++j)
				{
					DraderexItem item = m_team.GetDraderex(UseType, i, j);
					if (item == null) continue;
					if (item.ID != draderex.ID) continue;

					//--[HISTORY] 2014-09-19 서버에서 받은 MateID 기준이 아니라 인벤토리에 있는 정보 그대로 갱신 사용.
					DraderexItem mergeItem = m_inventory.GetItem(Share.E_Type.DRADEREX, draderex.ID) as DraderexItem;
					if (mergeItem == null) continue;

					SetDraderex(UseType, i, j, mergeItem);
				}
			}
		}


		//===========================================
		// 적용된 팀 인덱스
		//===========================================
		public int ApplyTeamIndex(eTeamUseType UseType)
		{
			// Returns the index the Team model applied before and replaces it with the tab
			// selected on screen. Example: model on team 0 and tab 2 chosen, so it returns 0 and
			// the model now uses 2.
			int result = m_team.GetSelectTeamIndex(UseType);

			int selectedTeamIndex = GetSavedTeamUseData(UseType).SelectTeamIndex;
			m_team.SetSelectTeamIndex(UseType, selectedTeamIndex);
			return result;
		}


		//===========================================
		// 팀 복원
		//===========================================
		//--[HISTORY] 2014-01-27 팀 팀 UnitUseType 기준으로 처리
		public void ReStoreTeam(eTeamUseType UseType)
		{
			// Reverts the on-screen selection to the team the Team model currently applies, the
			// reverse of ApplyTeamIndex, and resets the tab buttons.
			SelectTeam = m_team.GetTeam(UseType, m_team.GetSelectTeamIndex(UseType));
			GetSavedTeamUseData(UseType).SelectTeamIndex = m_team.GetSelectTeamIndex(UseType);

			//--[STEP]1201 기능 편성 복귀시 탭스테이터스 복원
			m_uiTeamSetting.ResetTeamTabButton();
		}


		//===========================================
		// 팀 업데이트
		//===========================================
		public void UpdateTeam( eTeamUseType UseType )
		{
			int teamNo = GetSavedTeamUseData(UseType).SelectTeamIndex;
			UpdateTeam( UseType, teamNo );
		}


		//--[NOTE] 2013-12-23
		// UnitUseType 기본 Default 처리 :
		// 차후 인자 생략 Call 수량에 따라 해당 타입 생략후 기본디폴트 팀 이용(컨텐츠성이라 트레이서/검색 우선 후처리)
		//===========================================
		// 팀 업데이트
		//===========================================
		public void UpdateCurrentUseTeam()
		{
			// Same as UpdateTeam(UseType), but for the type last set through SetCurTeamUseType.
			eTeamUseType UseType = mCurTeamUseType; 
			int teamNo = GetSavedTeamUseData(UseType).SelectTeamIndex;
			UpdateTeam( UseType, teamNo );
		}

		//===========================================
		// 팀 업데이트
		//===========================================
		//--[HISTORY] 2014-01-27 팀 팀 UnitUseType 기준으로 처리
		public void UpdateTeam( eTeamUseType UseType, int teamNo )
		{
			// The index is stored first so the change flag UpdateTeamFormation may raise lands on
			// the team being drawn.
			GetSavedTeamUseData(UseType).SelectTeamIndex = teamNo;

			// SelectTeam has to be set before the formation and slot refresh, since both read its
			// leader slot, batch and slots.
			SelectTeam = m_team.GetTeam(UseType, teamNo);
			SetTeamNo(teamNo);
			UpdateTeamFormation(UseType, m_team.GetFormationIndex(UseType, teamNo));

			// Redraws every open slot, empty ones included, then updates the tab buttons.
			for(int i = 0 ; i < (int)eSlot.OPEN_DECK_COUNT ; ++i)
			{
				UpdateDraderexSlot(UseType, i, SelectTeam.SlotInfo[i]);
			}
			m_uiTeamSetting.StartTeamTabButton(UseType, teamNo);
		}


		//===========================================
		// 해당 디지몬 슬릇 갱신
		//===========================================
		private void UpdateDraderexSlot(eTeamUseType UseType, int slot, DraderexItem draderex)
		{
			// Does nothing before any team has been selected.
			if(SelectTeam == null)
			{
				return;
			}
			bool isLeader = (SelectTeam.LeaderSlotIndex == slot) ? true : false;
	
			m_uiTeamSetting.SetActiveLeaderMark(slot, isLeader);

			

			// An empty slot is drawn with zero ID, index and cost and no leader-skill icon.
			if(draderex == null)
			{
				m_uiTeamSetting.SetDraderexSlot(UseType, slot, 0, 0, 0, isLeader, string.Empty);
				return;
			}
	
			LeaderSkill leader = draderex.LeaderSkill;
			
			if(leader == null)
			{
				m_uiTeamSetting.SetDraderexSlot(UseType, slot, draderex.ID, draderex.Data.Index, draderex.Data.Cost, isLeader, string.Empty);
			}
			else
			{
				// The leader-skill icon path is passed only when the unit has a leader skill.
				m_uiTeamSetting.SetDraderexSlot(UseType, slot, draderex.ID, draderex.Data.Index, draderex.Data.Cost, isLeader, leader.LeaderSkillIconPath);
			}
		}

		//===========================================
		// 해당 디지몬 슬릇 갱신
		//===========================================
		private void UpdateDraderexSlotFormation(eTeamUseType UseType, int slot, DraderexItem draderex,int nFormation)
		{
			// Formation-preview variant of UpdateDraderexSlot: same slot data, plus the previewed
			// formation index for the view.
			if(SelectTeam == null)
			{
				return;
			}
			bool isLeader = (SelectTeam.LeaderSlotIndex == slot) ? true : false;
	
			m_uiTeamSetting.SetActiveLeaderMark(slot, isLeader);

			if(draderex == null)
			{
				m_uiTeamSetting.SetDraderexSlotFormation(UseType, slot, 0, 0, 0, isLeader, string.Empty,nFormation);
				return;
			}
	
			LeaderSkill leader = draderex.LeaderSkill;
			
			if(leader == null)
			{
				m_uiTeamSetting.SetDraderexSlotFormation(UseType, slot, draderex.ID, draderex.Data.Index, draderex.Data.Cost, isLeader, string.Empty,nFormation);
			}
			else
			{
				m_uiTeamSetting.SetDraderexSlotFormation(UseType, slot, draderex.ID, draderex.Data.Index, draderex.Data.Cost, isLeader, leader.LeaderSkillIconPath,nFormation);
			}
		}


		//===========================================
		// 해당 슬릇에 디지몬 변경
		//===========================================
		public void SetDraderex(eTeamUseType UseType, int teamIndex,int slotIndex ,DraderexItem draderex)
		{
			// Writes the model first, then redraws the slot; the redraw takes its leader check
			// from SelectTeam.
			m_team.SetDraderex(UseType, teamIndex, slotIndex, draderex);
			UpdateDraderexSlot(UseType, slotIndex, draderex);
		}


		//===========================================
		// 팀 진형
		//===========================================
		// 팀과 진형 변경시 다시 호출됨  
		//--[HISTORY] 2014-01-27 팀 팀 UnitUseType 기준으로 처리
		public void UpdateTeamFormation(eTeamUseType UseType, int formationIndex)
		{
			// The formation level comes from the user's batch-list entry for this formation. The
			// stat table is then looked up by the TeamBatch table index together with that level.
			int FormationLevel;
			BatchList list = IManager<UserManager>.Instance.Get<BatchList>();
			BatchInfo batch = list.GetFormationByType(formationIndex);
			FormationLevel = batch.FormationLevel;

			Table.TeamBatch batchTable = Table.Manager.Get<Table.TeamBatch>(formationIndex);
			Table.Formation table = Game.Table.Manager.Get<Table.Formation>(batchTable.Index, FormationLevel);
			// Reads the selected team's leader slot, so SelectTeam must already point at the team
			// being drawn.
			DraderexItem leaderItem = SelectTeam.SlotInfo[SelectTeam.LeaderSlotIndex];
			// Stats are stored as hundredths: FrontATK 150 appears as 1.5 in the formatted text.
			string text = string.Format(GameText.GetText(20), table.FrontATK / 100f,
			                                  table.FrontDEF / 100f,
			                                  table.RearATK / 100f,
			                                  table.RearDEF / 100f);
			// The leader-skill panel is cleared when the leader slot is empty or its unit has
			// leader-skill index 0; the name and stat text are set either way.
			if (leaderItem == null || leaderItem.Data.LeaderSkillIndex == 0)
			{
				m_uiTeamSetting.SettingLeaderSkill(null);
				m_uiTeamSetting.SettingTeamInformationText(GameText.GetText(batchTable.NameStringIndex), text);
			}
			else
			{
				m_uiTeamSetting.SettingLeaderSkill(leaderItem.LeaderSkill);
				m_uiTeamSetting.SettingTeamInformationText(GameText.GetText(batchTable.NameStringIndex), text);
			}
	

			m_uiTeamSetting.SettingTeamFormationIconLevel(formationIndex, FormationLevel);

			m_uiTeamSetting.SetTeamFormation(formationIndex);

			m_uiTeamSetting.UpdateFormationList(formationIndex);
			m_uiTeamSetting.SetFormationName(batchTable.NameStringIndex);

			// 진형이 다르면
			if(SelectTeam.BatchIndex != formationIndex)
			{   
				//--[HISTORY] 2014-07-29 팀정보 변경 체크
				int selectTeamIndex = GetSavedTeamUseData(UseType).SelectTeamIndex;
				// A formation that differs from the team's stored batch marks the selected team as
				// changed. The team's BatchIndex itself is written only by ExecuteFormationIndex.
				GetSavedTeamUseData(UseType).IsUpdateTeam[selectTeamIndex] = true;
			}
			m_formationIndex = formationIndex;
			m_uiTeamSetting.SetFormationInfo(m_formationIndex);
		}


		//===========================================
		// 진형 변경
		//===========================================
		// 미리보기에서 적용됨  
		//--[HISTORY] 2014-01-27 팀 팀 UnitUseType 기준으로 처리
		public void UpdateSlotInfoFormation(eTeamUseType UseType, int formationIndex)
		{
			// Redraws every slot for a formation preview without touching the model.
			for (int i = 0; i < (int)eSlot.OPEN_DECK_COUNT; i++)
			{
				UpdateDraderexSlotFormation(UseType, i, SelectTeam.SlotInfo[i],formationIndex);
			}
		}


		//===========================================
		// 진형 리스트 확인
		//===========================================
		public void ExecuteFormationIndex()
		{
			BatchList list = IManager<UserManager>.Instance.Get<BatchList>();
			// Commits the last drawn formation to the selected team as the batch list's BatchIndex
			// for it.
			SelectTeam.BatchIndex = list.GetFormationByType(m_formationIndex).BatchIndex;
		}


		//===========================================
		// 팀 슬릇 위치 변경
		//===========================================
		//--[HISTORY] 2014-01-27 팀 팀 UnitUseType 기준으로 처리
		public void ChangePosition(eTeamUseType UseType, int beforeIndex, int afterIndex)
		{	
			// Swaps two slots of the selected team. If either is the leader slot, the leader index
			// moves with its unit: leader at 2, swapping 2 and 4 gives leader 4, and swapping 4
			// and 2 gives the same.
			DraderexItem temp = SelectTeam.SlotInfo[beforeIndex];
			SelectTeam.SlotInfo[beforeIndex] = SelectTeam.SlotInfo[afterIndex];
			SelectTeam.SlotInfo[afterIndex] = temp;
			
			if(SelectTeam.LeaderSlotIndex == afterIndex || SelectTeam.LeaderSlotIndex == beforeIndex)
			{
				SelectTeam.LeaderSlotIndex = (SelectTeam.LeaderSlotIndex == beforeIndex) ? afterIndex : beforeIndex;
			}

			// Redraws the team, then flags it as changed.
			UpdateTeam(UseType);

			int selectTeamIndex = GetSavedTeamUseData(UseType).SelectTeamIndex;
			GetSavedTeamUseData(UseType).IsUpdateTeam[selectTeamIndex] = true;
		}


		//===========================================
		// 팀 디지몬 스왑
		//===========================================
		//--[HISTORY] 2014-01-27 팀 팀 UnitUseType 기준으로 처리
		public bool PositionSwap(eTeamUseType UseType, int slotIndex)
		{
			// Two-step swap. The first call stores the slot, hides the change buttons, shows swap
			// buttons on every other slot and returns false. The next call swaps the stored slot
			// with the given one, keeps the leader on its unit and returns true. m_slotIndex stays
			// set until SelectClear.
			if(0 <= m_slotIndex)
			{
				DraderexItem temp = SelectTeam.SlotInfo[slotIndex];
				SelectTeam.SlotInfo[slotIndex] = SelectTeam.SlotInfo[m_slotIndex];
				SelectTeam.SlotInfo[m_slotIndex] = temp;
				
				if(SelectTeam.LeaderSlotIndex == slotIndex || SelectTeam.LeaderSlotIndex == m_slotIndex)
				{
					SelectTeam.LeaderSlotIndex = (SelectTeam.LeaderSlotIndex == m_slotIndex) ? slotIndex : m_slotIndex;
				}
				
				UpdateTeam(UseType);
				
				int selectTeamIndex = GetSavedTeamUseData(UseType).SelectTeamIndex;
				GetSavedTeamUseData(UseType).IsUpdateTeam[selectTeamIndex] = true;
				return true;
			}
			else
			{
				m_slotIndex = slotIndex;
				for(int i = 0 ; i < (int)eSlot.OPEN_DECK_COUNT ; ++i)
				{
					bool isActive = (m_slotIndex == i) ? false : true;
					
					m_uiTeamSetting.SetActivePositionChangetButton(i, false);	
					m_uiTeamSetting.SetActivePositionSwapButton(i, isActive);							
				}
			}
			return false;
		}


		//===========================================
		// 팀 슬롯에 디지몬 배치(추가한다)
		//===========================================
		//--[HISTORY] 2014-01-27 팀 팀 UnitUseType 기준으로 처리
		public void TeamBatchDraderex(eTeamUseType UseType,  int slot, DraderexItem draderex)
		{
			// A team without a leader takes the new slot as its leader. This happens before
			// placing, so the check after SetDraderex hands the new unit to ChangeLeader.
			if (SelectTeam.LeaderDraderex == null)
			{
				SelectTeam.LeaderSlotIndex = slot;
			}
			
			int selectTeamIndex = GetSavedTeamUseData(UseType).SelectTeamIndex;
			// An occupied slot is emptied in the model before the new unit is written.
			if(SelectTeam.SlotInfo[slot] != null)
			{
				m_team.RemoveDraderex(UseType, selectTeamIndex, slot);
			}

			m_team.SetDraderex(UseType, selectTeamIndex, slot, draderex);

			// When this is the leader slot, the leader's ID is set to the new unit, and
			// ChangeLeader updates the saved leader list, the flags and the view.
			if(SelectTeam.LeaderSlotIndex == slot)
			{
				SelectTeam.LeaderDraderex.ID = draderex.ID;
				ChangeLeader(UseType, slot);
			}

			GetSavedTeamUseData(UseType).IsUpdateTeam[selectTeamIndex] = true;

			m_inventory.InventoryUpdate(UseType, Share.Const_Inventory.E_Type.DRADEREX);
		}


		//===========================================
		// 디지몬 삭제 버튼 보이기
		//===========================================
		public void ShowRemoveButton()
		{
			// Remove buttons show only on filled slots other than the leader's, so the leader
			// cannot be removed from here.
			for(int i = 0 ; i < (int)eSlot.OPEN_DECK_COUNT ; ++i)
			{
				if(SelectTeam.LeaderSlotIndex == i)
				{
					m_uiTeamSetting.SetActiveRemoveButton(i, false);
				}
				else if(SelectTeam.SlotInfo[i] == null)
				{
					m_uiTeamSetting.SetActiveRemoveButton(i, false);
				}
				else
				{
					m_uiTeamSetting.SetActiveRemoveButton(i, !false);
				}
			}
			m_state = E_TeamSettingState.REMOVE;
		}


		//===========================================
		// 제거 버튼 숨기기
		//===========================================
		public void HideRemoveButton()
		{
			for(int i = 0 ; i < (int)eSlot.OPEN_DECK_COUNT ; ++i)
			{
				m_uiTeamSetting.SetActiveRemoveButton(i, false);
			}
			
			m_state = E_TeamSettingState.NONE;
		}


		//===========================================
		// 선택된 디지몬의 슬롯 인덱스 반환
		//===========================================
		public int GetDraderexSlotIndex(long id)
		{
			// Returns the first open slot holding this ID, or -1; GetSelectedSlotIndex does the
			// same.
			for(int i = 0 ; i < (int)eSlot.OPEN_DECK_COUNT ; ++i)
			{
				if(SelectTeam.SlotInfo[i] == null)
				{
					continue;
				}
				
				if(SelectTeam.SlotInfo[i].ID == id)
				{
					return i;
				}
			}
			return -1;
		}


		//===========================================
		// 리더의 슬롯 위치인지
		//===========================================
		public bool IsLeaderIndex(int slotIndex)
		{
			return (SelectTeam.LeaderSlotIndex == slotIndex) ? true : false;
		}


		//===========================================
		// 팀 확인
		//===========================================
		public bool IsConfirmTeam()
		{
			// A team counts as confirmable once at least one slot is filled.
			if (SelectTeam.AllEmptySlot()) return false;
			
			return true;
		}


		//===========================================
		// 제거가 가능한 대상인지 체크 한다.
		//===========================================
		//--[HISTORY] 2014-01-27 팀 팀 UnitUseType 기준으로 처리
		public void RemoveSlotDraderex(eTeamUseType UseType, int slotIndex)
		{
			// Removes the unit from the model only and flags the selected team; the slot view is
			// not redrawn here.
			TeamSettingRegistData info = GetSavedTeamUseData(UseType);
			int selectTeam = info.SelectTeamIndex;
			m_team.RemoveDraderex(UseType, selectTeam, slotIndex);

			GetSavedTeamUseData(UseType).IsUpdateTeam[selectTeam] = true;
		}


		//===========================================
		// 선택된 디지몬 인덱스
		//===========================================
		public int GetSelectedSlotIndex(long draderexId)
		{
			for(int i = 0 ; i < (int)eSlot.OPEN_DECK_COUNT ; ++i)
			{
				if(SelectTeam.SlotInfo[i] == null)
				{
					continue;
				}
				
				if(SelectTeam.SlotInfo[i].ID == draderexId)
				{
					return i;
				}
			}
			return -1;
		}


		//===========================================
		// 선택된 디지몬?
		//===========================================
		public bool IsSelect(long draderexId)
		{
			// Returns false when the ID is already in a slot of the selected team, and true
			// otherwise.
			for(int i = 0 ; i < (int)eSlot.OPEN_DECK_COUNT ; ++i)
			{
				if(SelectTeam.SlotInfo[i] == null)
				{
					continue;
				}
				
				if(SelectTeam.SlotInfo[i].ID == draderexId)
				{
					return false;
				}
			}
			return true;
		}


		//===========================================
		// 편성된 디지몬 리스트 반환
		//===========================================
		public Dictionary<long, DraderexItem> GetReadyDraderexList()
		{
			// Maps ID to item for each filled slot; the same ID in two slots would make
			// Dictionary.Add throw.
			Dictionary<long, DraderexItem> readyList = new Dictionary<long, DraderexItem>();
			for(int i = 0 ; i < (int)eSlot.OPEN_DECK_COUNT ; ++i)
			{
				if(SelectTeam.SlotInfo[i] == null)
				{
					continue;
				}
				readyList.Add(SelectTeam.SlotInfo[i].ID, SelectTeam.SlotInfo[i]);
			}
			return readyList;
		}


		//===========================================
		// 리더가 등록된 팀인지 확인
		//===========================================
		//--[HISTORY] 2014-01-27 팀 팀 UnitUseType 기준으로 처리
		public bool IsLeaderSetting(eTeamUseType UseType)
		{
			// Checks the Team model's team at the on-screen index rather than SelectTeam.
			int selectTeam = GetSavedTeamUseData(UseType).SelectTeamIndex;
			
			if (m_team.GetTeam(UseType, selectTeam).LeaderDraderex == null)
			{
				return false;
			}
			return true;
		}
		
		//무한출정 입장이 가능한지 확인 1==가능
		//--[HISTORY] 2014-01-27 팀 팀 UnitUseType 기준으로 처리
		public int CheckCanInfityStart()
		{
			// Checks the selected infinity team slot by slot and returns at the first failing
			// unit. It returns -1 if the unit's grade is below MATURE, -2 if its level is below
			// the unit table's max level, and -3 if its accumulated infinity damage ratio is at or
			// above INFINITY_HP_SAVE_RATIO. Empty slots and units missing from the table are
			// skipped, and 1 means every unit passed, an empty team included.
			eTeamUseType UseType = eTeamUseType.TS_INFINITY;
			InfinityTownInfo info = UserManager.Instance.Get<InfinityTownInfo>();
			
			int selectTeam = GetSavedTeamUseData(UseType).SelectTeamIndex;
			for(int i = 0 ; i < (int)eSlot.OPEN_DECK_COUNT ; ++i)
			{
				DraderexItem draderex = m_team.GetDraderex(UseType, selectTeam, i);

				if (draderex == null) continue;
				Table.Unit unit = Table.Manager.Get<Table.Unit>(new int[] { draderex.Data.Index });
				if (unit == null) continue;
				if (draderex.Data.EvGrade < E_DraderexGrade.MATURE) return -1; //2차승단 체크
				if (draderex.Level < unit.MaxLevel) return -2; //최대 레벨 체크
				int curningAccum = info.GetInfinityAccDamageRatio(draderex.ID);
				if (curningAccum >= Share.Const_IntegerValue.INFINITY_HP_SAVE_RATIO)
					return -3; //터닝포인트 체력 체크

			}
			return 1;
		}


		//===========================================
		// 팀 편성 정보가 같은 타입이 있는지 확인
		//===========================================


		public bool IsTeamSetting(eTeamUseType UseType, int teamIndex)
		{
			// Returns false if any two filled slots hold units of the same Data.Type, e.g. slots 0
			// and 3 both of type 5. Starting j after i checks each pair once.
			for(int i = 0 ; i < (int)eSlot.OPEN_DECK_COUNT ; ++i)
			{
				DraderexItem draderexOne = m_team.GetDraderex(UseType, teamIndex, i);
				if(draderexOne == null)
				{
					continue;
				}
				
				for(int j = i + 1 ; j < (int)eSlot.OPEN_DECK_COUNT ; ++j)
				{
					DraderexItem draderexTwo = m_team.GetDraderex(UseType, teamIndex, j);
					if(draderexTwo == null)
					{
						continue;
					}
					
					if(draderexOne.Data.Type == draderexTwo.Data.Type)
					{
						return false;
					}
				}
			}
			
			return true;
		}



		//===========================================
		// 같은 슬롯이 아니면서 Type이 같은것이 있는지 확인 ( 일반 편성 가능성 체크를 전부 서버에서 하고 있었음 ) 
		//===========================================
		public bool CheckEqualHasType( eTeamUseType UseType, int slotIndex)
		{
			// Tests whether SelectInvenDraderex may go into slotIndex, returning false if another
			// filled slot already has its type. The target slot is skipped, so replacing a unit
			// with one of the same type is allowed. SelectInvenDraderex must be set.
			for(int i = 0 ; i < (int)eSlot.OPEN_DECK_COUNT ; ++i)
			{
				if(slotIndex == i)
					continue;
				
				if(SelectTeam.SlotInfo[i] == null)
					continue;
				
				if(SelectTeam.SlotInfo[i].Data.Type == SelectInvenDraderex.Data.Type)
					return false;
			} 
			
			return true;
		}


		//===========================================
		// 팀편성에 선택된 타입이 있는지
		//===========================================
		public bool IsSelectTeamUnitByType(int type)
		{
			// Walks the whole slot array rather than only the open count.
			foreach(DraderexItem unitOne in SelectTeam.SlotInfo)
			{
				if(unitOne == null)
					continue;

				if(unitOne.Data.Type == type)
				{
					return true;
				}
			}

			return false;
		}
		

		//===========================================
		// 디지몬 리더 선택 버튼 보기
		//===========================================
		public void ShowLeaderSelectButton()
		{
			// The leader slot's select button is hidden and every other filled slot's is shown;
			// empty slots are left as they were.
			for(int i = 0 ; i < (int)eSlot.OPEN_DECK_COUNT ; ++i)
			{
				if(SelectTeam.LeaderSlotIndex == i)
				{
					m_uiTeamSetting.SetActiveLeaderSelectButton(i, false);
				}
				else
				{
					if(SelectTeam.SlotInfo[i] == null)
					{
						continue;
					}
					m_uiTeamSetting.SetActiveLeaderSelectButton(i, !false);
				}
			}
			m_state = E_TeamSettingState.LEADER;
		}


		//===========================================
		// 디지몬 리더 선택 버튼 숨기기
		//===========================================
		public void HideLeaderSelectButton()
		{
			for(int i = 0 ; i < (int)eSlot.OPEN_DECK_COUNT ; ++i)
			{
				m_uiTeamSetting.SetActiveLeaderSelectButton(i, false);
			}
			m_state = E_TeamSettingState.NONE;
		}


		//===========================================
		// 디지몬 포지션 선택가능한 UI
		//===========================================
		public void ShowPositionSelectButtonExceptPlayer(long draderexId)
		{
			// Finds the slot holding the given unit. If no slot holds it, selectSlot stays -1 and
			// every open slot gets a button, empty ones included.
			int selectSlot = -1;
			for(int j = 0 ; j < SelectTeam.SlotInfo.Length; ++j)
			{
				if(SelectTeam.SlotInfo[j] == null)
				{
					continue;
				}
				
				if(SelectTeam.SlotInfo[j].ID == draderexId)
				{
					selectSlot = j;
					break;
				}
			}
			
			for(int i = 0 ; i < (int)eSlot.OPEN_DECK_COUNT ; ++i)
			{
				if(selectSlot == i)
				{	
					continue;
				}
				m_uiTeamSetting.SetActivePositionSelectButton(i, true);
			}
			m_state = E_TeamSettingState.POSITION;
		}


		//===========================================
		// 디지몬 포지션 선택가능한 UI
		//===========================================
		public void ShowPositionSelectButton()
		{
			for(int i = 0 ; i < (int)eSlot.OPEN_DECK_COUNT ; ++i)
			{
				m_uiTeamSetting.SetActivePositionSelectButton(i, true);
			}
			m_state = E_TeamSettingState.POSITION;
		}


		//===========================================
		// 디지몬 포지션 선택불가능한 UI
		//===========================================
		public void HidePositionSelectButton()
		{
			for(int i = 0 ; i < (int)eSlot.OPEN_DECK_COUNT ; ++i)
			{
				m_uiTeamSetting.SetActivePositionSelectButton(i, false);
			}
			m_state = E_TeamSettingState.NONE;
		}


		//===========================================
		// 디지몬 스왑 선택가능한 UI
		//===========================================
		public void ShowPositionSwapButton()
		{
			// Swap-start buttons show only on filled slots.
			for(int i = 0 ; i < (int)eSlot.OPEN_DECK_COUNT ; ++i)
			{
				bool isActive = (SelectTeam.SlotInfo[i] == null) ? false : true;
				m_uiTeamSetting.SetActivePositionChangetButton(i, isActive);
			}
			m_state = E_TeamSettingState.POSITIONSWAP;
		}


		//===========================================
		// 디지몬 스왑 선택불가능한 UI
		//===========================================
		public void HidePositionSwapButton()
		{
			// Clears both the swap-start and swap-target buttons, covering either step of
			// PositionSwap.
			for(int i = 0 ; i < (int)eSlot.OPEN_DECK_COUNT ; ++i)
			{
				m_uiTeamSetting.SetActivePositionChangetButton(i, false);
				m_uiTeamSetting.SetActivePositionSwapButton(i, false);
			}
			
			m_state = E_TeamSettingState.NONE;

		}


		//===========================================
		// Remove, SwapPosition, SelectPosition, LeaderSelect
		// 이상 네가지 등장   
		// Remove 눌렀으면 나머지 다 숨기기
		// SwapPosition 눌렀으면 나머지 다 숨기기
		// SelectPosition 눌렀으면 나머지 다 숨기기
		// LeaderSelect 눌렀으면 나머지 다 숨기기
		//===========================================
		public void HideAllCharacterContentsButton()
		{
			// Each Hide call resets the mode, so it ends at NONE; the view's leader marks are
			// hidden too.
			HideLeaderSelectButton();
			HidePositionSelectButton();
			HidePositionSwapButton();
			HideRemoveButton();
			
			m_uiTeamSetting.AllHideLeaderMark();
		}


		//===========================================
		// 리더 변경
		//===========================================
		public void ChangeLeader(eTeamUseType UseType, int leaderIndex)
		{
			// Inventory leader marks of both use types are cleared first, using the IDs recorded
			// before this change. The new leader's ID is then stored for the selected team, so the
			// slot must hold a unit.
			ClearLeaderMarkAll();
			SelectTeam.LeaderSlotIndex = leaderIndex;
			int selectedTeamIndex = GetSavedTeamUseData(UseType).SelectTeamIndex;
			GetSavedTeamUseData(UseType).m_leaderIDList[selectedTeamIndex] = SelectTeam.LeaderDraderex.ID;
			
			GetSavedTeamUseData(UseType).IsUpdateTeam[selectedTeamIndex] = true;
			UpdateTeam(UseType);
		}


		//===========================================
		// 선택 클리어
		//===========================================
		public void SelectClear()
		{
			// Resets the pending swap origin and the picked inventory unit, then hides every slot
			// button.
			m_slotIndex = -1;
			SelectInvenDraderex = null;
			m_state = E_TeamSettingState.NONE;
			
			HideAllCharacterContentsButton();
		}


		//===========================================
		// 디지몬 체크
		//===========================================
		public bool DraderexCheck(eTeamUseType UseType, long id)
		{
			// Returns false if the ID sits in any slot of any open team of the type, and true if
			// it is free.
			for(int i = 0 ; i < (int)eTeam.OPEN_TEAM_COUNT ; ++i)
			{
				for(int j = 0 ; j < (int)eSlot.OPEN_DECK_COUNT ; ++j)
				{
					DraderexItem slotDraderex = m_team.GetTeam(UseType, i).SlotInfo[j];
					if(slotDraderex == null)
					{
						continue;
					}
					if(id == slotDraderex.ID)
					{
						return false;
					}
				}
			}
			return true;
		}


		//===========================================
		// 팀 탭 버튼 갱신
		//===========================================
		public void UpdateTeamSlot( eTeamUseType UseType)
		{
			// All tabs are disabled first, and only unlocked teams are enabled again; missing
			// teams stay disabled.
			for(int i = 0 ; i < (int)eTeam.OPEN_TEAM_COUNT ; ++i)
			{
				m_uiTeamSetting.EnableTeamTabButton(i, false);
				
				TeamInformation info = m_team.GetTeam(UseType, i);
				if(info == null)
				{
					continue;
				}
				
				if(info.TeamState == E_TeamState.UNLOCK)
				{
					m_uiTeamSetting.EnableTeamTabButton(i, true);
				}
			}
		}


		//===========================================
		// 해당 팀이 열려 있는지?
		//===========================================
		public bool IsOpenTeam( eTeamUseType UseType, int teamSlot)
		{
			// Only the LOCKED state counts as closed; any other state is open.
			TeamInformation info = m_team.GetTeam(UseType, teamSlot);
			if(info.TeamState == E_TeamState.LOCKED) 
				return false;
			
			return true;
		}


		//===========================================
		// 리더 마크 전부 지우기
		//===========================================
		private void ClearLeaderMarkAll()
		{
			ClearLeaderMark_( eTeamUseType.TS_COMMON );
			ClearLeaderMark_( eTeamUseType.TS_INFINITY );
		}
		
		private void ClearLeaderMark_( eTeamUseType UseType )
		{
			// Entries below 0 mark teams with no leader (OnBegin writes -1) and are skipped, as
			// are IDs with no item in the inventory view.
			long[] m_leaderIDList = GetSavedTeamUseData(UseType).m_leaderIDList;
			for(int i = 0 ; i < m_leaderIDList.Length; ++i)
			{
				if(m_leaderIDList[i] < 0) 
					continue;
				long draderexId = m_leaderIDList[i];
				GUIItemInfo item = m_inventory.GetGUIItemInfo(draderexId);
				
				if(item == null)
					continue;
				item.SetActiveLeaderMark(false);
			}
		}


		//===========================================
		// 비우기
		//===========================================
		public void EmptyTeam(eTeamUseType UseType)
		{
			// Removes every unit except the leader, so the team keeps its leader; slots are
			// flagged but not redrawn.
			for(int i = 0 ; i < SelectTeam.SlotInfo.Length ; ++i)
			{
				if(SelectTeam.LeaderSlotIndex == i)
				{
					continue;
				}
				
				if(SelectTeam.SlotInfo[i] == null)
				{
					continue;
				}
				RemoveSlotDraderex( UseType, i);
			}
		}


		//===========================================
		// 라이프 사이클 : 초기화 시점 호출 됨
		//===========================================
		public override void OnBegin()
		{
			m_uiTeamSetting = GetGUIElement<GUITeamSetting>();
			m_team = this.UserManager.Get<Team>();
			m_inventory = IManager<LogicManager>.Instance.Get<Inventory>();

			eTeamUseType UseType = eTeamUseType.TS_COMMON;
			// The saved index read here is overwritten by the Team model's applied index for the
			// common type, and that team becomes SelectTeam.
			int selectTeam = GetSavedTeamUseData(UseType).SelectTeamIndex;
			

			selectTeam = m_team.GetSelectTeamIndex(UseType);

			SelectTeam = m_team.GetTeam(UseType, selectTeam);
			UpdateTeamSlot( UseType );
			// The view is placed at the origin and hidden until Show is called.
			m_uiTeamSetting.transform.position = Vector3.zero;
			m_uiTeamSetting.Hide();

			// Seeds the common type's leader list with each team's leader ID, or -1 when the team
			// has no leader, for ClearLeaderMark_ to read.
			long[] tempLeaderTable = GetSavedTeamUseData(UseType).m_leaderIDList;
			for(int i = 0 ; i < tempLeaderTable.Length; ++i)
			{
				if(m_team.GetTeam(UseType, i).LeaderDraderex == null)
				{
					tempLeaderTable[i] = -1;
				}
				else
				{
					tempLeaderTable[i] = m_team.GetTeam(UseType, i).LeaderDraderex.ID;
				}
			}
		}


		//===========================================
		// 라이프 사이클 : 갱신 시점 호출 됨
		//===========================================
		public override void OnUpdate()
		{
		}


		//===========================================
		// 라이프 사이클 : 깨질 때 1회 호출 됨.
		//===========================================
		public override void OnEnd()
		{
		}


		//===========================================
		// 팀 번호
		//===========================================
		private void SetTeamNo(int teamNo)
		{
			// Maps TEAM0 through TEAM4 to their label text ids; any other number passes 0.
			int textIndex = 0;
			switch(teamNo)
			{
			case (int)eTeam.TEAM0: {textIndex = 70039; break;}
			case (int)eTeam.TEAM1: {textIndex = 70040; break;}
			case (int)eTeam.TEAM2: {textIndex = 70041; break;}
			case (int)eTeam.TEAM3: {textIndex = 70042; break;}
			case (int)eTeam.TEAM4: {textIndex = 70255; break;}
			}
			
			m_uiTeamSetting.SetTeamNoText(textIndex);
		}

		
		//--[STEP]선택된 데이터가 있는 팀에 지금 적용하러는 정보가 선택되어 있는지 체크
		//--[NOTE]아래 IsTeamJoin는 단순 인원 유무라서 
		// 다른 데이터도 제공 되면 좋지만 선택 정도는 인벤쪽 구조가 바뀌면서 변한다.
		public bool IsTeamJoin( long DraderexID )
		{
			// Looks at every use type's registration map and returns true if the ID is a key in
			// any of them, whatever teams it lists; null maps are skipped.
			for(int i = 0 ; i < (int)eTeamUseType.COUNT ; ++i)
			{
				Dictionary< long, List<int> > draderexOne = m_team.GetDraderexRegistTeam((eTeamUseType)i);
				if(draderexOne == null)
					continue;
				
				foreach(KeyValuePair< long, List<int>> elem in draderexOne)
				{
					if(DraderexID == elem.Key)
					{
						return true;
					}
				}
			}
			

			return false;
		}
	}
}

/*
 * Handles button events of the lobby team-setting screen by forwarding each click to the
 * TeamSetting and Inventory logic objects from LogicManager and to the main lobby. Most handlers
 * read a slot or tab number from the IntIndex on UIButton.current or on its parent, act on the
 * team of the current use type, and finish with SelectClear plus a team refresh. The static
 * changed mark is shared by every instance and is cleared when HideTeamPanel closes the panel.
 * Placement takes two steps: OnClickDraderexBatchButton installs OnDraderexBatchItemSelect as the
 * inventory's selection callback, and a later slot click through OnClickDraderexBatch places the
 * draderex selected in the detail-information logic.
 */
using Game.GUI;
using Game.User;
using Share;
using System;
using UnityEngine;

namespace Game.Lobby
{
    public class GUITeamSettingEvents : MonoBehaviour
    {
        /// <summary>
        /// Static, so one value is shared by every instance. HideTeamPanel reads it to force a unit
        /// refresh and then resets it to false.
        /// </summary>
        private static bool mbChangedMark = false;
        /// <summary>
        /// A slot whose DraderexIndex is 0 is ignored. Otherwise the inventory and team screens are
        /// closed, the draderex is recorded as the user's current one, and its detail screen is
        /// pushed.
        /// </summary>
        public void OnClickTeamMember()
        {
            GameObject buttonObject = this.gameObject;
            DraderexBatch batch = buttonObject.transform.GetComponent<DraderexBatch>();
            if (batch.DraderexIndex == 0)
            {
                return;
            }

            GUIInventory guiInventory = GUIManager.Instance.GetGUIElement<GUIInventory>();
            GUIItemInfo invenDraderex = new GUIItemInfo();
            // Takes the first inventory slot whose ID matches the slot's DraderexID and stops
            // searching there.
            foreach (GUIItemInfo guiSlot in guiInventory.SlotList.Values)
            {
                if (guiSlot.ID == batch.DraderexID)
                {
                    invenDraderex = guiSlot;
                    break;
                }
            }

            if (invenDraderex == null)
            {
                return;
            }
                        
            TeamSetting teamSetting = LogicManager.Instance.Get<TeamSetting>();
            eTeamUseType UseType = teamSetting.GetCurTeamUseType();
            Inventory UseInven = LogicManager.Instance.Get<Inventory>();            
            UseInven.OnSelectItem(invenDraderex.ID);
            UseInven.HideInventoryButton();
            UseInven.Hide();
            teamSetting.Hide();
            teamSetting.SetRenderActive(false);
            teamSetting.HideAllCharacterContentsButton();            
            teamSetting.SelectClear();
            
            Game.User.Inventory inventory = IManager<UserManager>.Instance.Get<Game.User.Inventory>();

            DraderexItem draderexItem = UseInven.GetItem(E_Type.DRADEREX, invenDraderex.ID) as DraderexItem;
            if (draderexItem == null)
            {
                return;
            }

            // The current draderex ID and table index are stored before the detail screen is
            // pushed.
            inventory.SetCurrentDraderexID(draderexItem.ID, draderexItem.Data.Index);

            // GUI Open
            LogicDraderexDetailInformation.PushDraderexDetailInformation(draderexItem);
        }

        /// <summary>
        /// Unconfirmed edits are restored before the panel hides. The applied team index is then
        /// compared with the selected one; for the common type, a mismatch is sent to the server
        /// and the lobby units are refreshed. The game logic is popped only after every screen is
        /// hidden.
        /// </summary>
        public void HideTeamPanel()
        {
            TeamSetting teamSetting = LogicManager.Instance.Get<TeamSetting>();
            eTeamUseType UseType = teamSetting.GetCurTeamUseType();
            if (teamSetting.IsConfirmTeam() == false)
            {
                teamSetting.ReStoreTeam(UseType);
            }
            teamSetting.Hide();
            
            LogicMainLobby logicMainLobby = LogicManager.Instance.Get<LogicMainLobby>();
            Inventory inven = LogicManager.Instance.Get<Inventory>();
            
            GUIInventoryContents guiInvenConents = GUIManager.Instance.GetGUIElement<GUIInventoryContents>();
            teamSetting.RestoreTeamSettingAll(UseType);
            // The applied index is read after RestoreTeamSettingAll. It differs from
            // SelectTeamIndex when another team tab was left selected.
            int selectTeamIdx = teamSetting.ApplyTeamIndex(UseType);

            int teamIndex = teamSetting.SelectTeamIndex(UseType);
            if (selectTeamIdx != teamIndex && UseType == eTeamUseType.TS_COMMON)
            {
                // 팀 선택이 유지된 상태에서 다른 탭을 눌렀는지에 대한 체크 (팀 선택 패킷 처리).
                TORROVEL.SingleMonoBehaviour<Game.Network.Http>.Instance.Send(new Share.Packet.CtoS.TeamUseSelect(teamSetting.SelectTeamIndex(UseType)));
            }

            // Checks for setting changes without sending a packet.
            bool ChangedSetting = TeamSettingUpdate(false);

            bool ChangedMark = IsChanagedMark();
            // 현재 인벤토리가 표시되는 팀인지, 팀 교체 실시.
            if (UseType == eTeamUseType.TS_COMMON)
            {
                // With equal indices, ChangedSetting true and the mark false, UpdateUnit is
                // skipped. Any one of the three conditions alone triggers it.
                if (selectTeamIdx != teamIndex || ChangedSetting == false || ChangedMark == true)
                {
                    logicMainLobby.UpdateUnit();
                }

                logicMainLobby.ShowSceneInfo(-1, 0);
            }
            else if (UseType == eTeamUseType.TS_INFINITY)
            {
                // The infinity type shows its own scene info and never refreshes or shows the
                // lobby units.
                logicMainLobby.ShowSceneInfo(30000016,1);
            }

            inven.Hide();
            guiInvenConents.Hide();
            SetChangedMark(false);

            if (UseType == eTeamUseType.TS_COMMON)
            {
                logicMainLobby.UnitShow();
            }

            IManager<LogicManager>.Instance.PopGameLogic();
        }

        /// <summary>
        /// Static helper that passes sendpacket straight to CheckChangedTeamSetting for the current
        /// use type.
        /// </summary>
        public static bool TeamSettingUpdate(bool sendpacket)
        {
            TeamSetting teamSetting = IManager<LogicManager>.Instance.Get<TeamSetting>();
            eTeamUseType UseType = teamSetting.GetCurTeamUseType();
            return teamSetting.CheckChangedTeamSetting(UseType, sendpacket);
        }

        public static void SetChangedMark(bool bMark)
        {
            mbChangedMark = bMark;
        }

        public static bool IsChanagedMark()
        {
            return mbChangedMark;
        }

        /// <summary>
        /// Toggles position-swap mode. A second press hides the buttons and refreshes. Entering
        /// from another mode first clears the selection and returns from the formation list to the
        /// inventory list.
        /// </summary>
        public void OnclickShowPositionSwapButton()
        {
            TeamSetting Team = LogicManager.Instance.Get<TeamSetting>();
            if (Team.State == E_TeamSettingState.POSITIONSWAP)
            {
                Team.HidePositionSelectButton();
                Team.HidePositionSwapButton();
                Team.SelectClear();
                Team.UpdateCurrentUseTeam();
                return;
            }

            if (Team.State != E_TeamSettingState.NONE)
            {
                Team.SelectClear();
                Team.ShowInventoryList();
                Team.HideFormationList();
            }

            IntIndex Index = UIButton.current.GetComponent<IntIndex>();
            Team.ShowPositionSwapButton();
        }

        public void OnClickPositionSwap()
        {
            // The slot number lives on the parent of the pressed swap button.
            IntIndex Index = UIButton.current.transform.parent.gameObject.GetComponent<IntIndex>();
            TeamSetting Team = LogicManager.Instance.Get<TeamSetting>();
            eTeamUseType UseType = Team.GetCurTeamUseType();
            // A failed swap returns early, so the buttons stay shown and the selection stays
            // intact.
            if (Team.PositionSwap(UseType, Index.Index) == false)
            {
                return;
            }

            Team.HidePositionSelectButton();
            Team.HidePositionSwapButton();
            Team.SelectClear();
            Team.UpdateCurrentUseTeam();
        }
        
        /// <summary>
        /// Toggles the formation list. Entering it hides the inventory and its button, and leaving
        /// restores them and refreshes the team.
        /// </summary>
        public void OnClickTypeButton()
        {
            TeamSetting Team = LogicManager.Instance.Get<TeamSetting>();
            Inventory Inven = LogicManager.Instance.Get<Inventory>();
            if (Team.State == E_TeamSettingState.FORMATION)
            {
                Team.HideFormationList();
                Team.ShowInventoryList();
                Team.SelectClear();
                Team.UpdateCurrentUseTeam();
                Inven.ShowInventoryButton();
                return;
            }

            if (Team.State != E_TeamSettingState.NONE)
            {
                Team.SelectClear();
            }

            IntIndex Index = UIButton.current.GetComponent<IntIndex>();
            Team.ShowFormationList();
            Inven.Hide();
            Inven.HideInventoryButton();
        }

        /// <summary>
        /// The infinity type has no team tabs. A locked tab shows a message only for indexes 2, 3
        /// and 4; other locked indexes return silently. An open tab is selected and the inventory
        /// list is rebuilt.
        /// </summary>
        public void OnSelectTab()
        {
            TeamSetting Team = LogicManager.Instance.Get<TeamSetting>();
            IntIndex selectbutton = UIButton.current.gameObject.GetComponent<IntIndex>();
            eTeamUseType TeamUseType = Team.GetCurTeamUseType();

            if (TeamUseType == eTeamUseType.TS_INFINITY)
            {
                return;     
            }

            if (Team.IsOpenTeam(TeamUseType, selectbutton.Index) == false)
            {
                if (selectbutton.Index == 2)
                {
                    Game.GUI.MessageBox.ShowConfirm(GameText.GetText(610));
                }
                if ((selectbutton.Index == 3) || (selectbutton.Index == 4))
                {
                    Game.GUI.MessageBox.ShowConfirm(GameText.GetText(611));
                }
                return;
            }

                        
            Team.SelectTabByTeamIndex(TeamUseType, selectbutton.Index);
            GUIInventory guiInventory = GUIManager.Instance.GetGUIElement<GUIInventory>();
            guiInventory.RefreshList();
        }

        /// <summary>
        /// The inventory is updated before the draderex is removed from the parent slot's index.
        /// </summary>
        public void OnRemoveClick()
        {
            TeamSetting Team = LogicManager.Instance.Get<TeamSetting>();
            eTeamUseType UseType = Team.GetCurTeamUseType();
            IntIndex Index = UIButton.current.transform.parent.GetComponent<IntIndex>();

            Inventory Inven = LogicManager.Instance.Get<Inventory>();
            Inven.InventoryUpdate(UseType);

            Team.RemoveSlotDraderex(UseType, Index.Index);

            Team.HideRemoveButton();
            Team.SelectClear();
            Team.UpdateCurrentUseTeam();
        }

        /// <summary>
        /// IsTeamBatch is reset and the change button is hidden before placing. Changes are checked
        /// and sent for every procedure type except DIGICHANGEPOS.
        /// </summary>
        public void OnClickDraderexBatch()
        {
            TeamSetting Team = LogicManager.Instance.Get<TeamSetting>();            
            Team.IsTeamBatch = false;
            eTeamUseType UseType = Team.GetCurTeamUseType();
            
            Inventory Inven = LogicManager.Instance.Get<Inventory>(); 
            Inven.SetChangeBtnShowState(false);
            
            IntIndex Index = UIButton.current.transform.parent.GetComponent<IntIndex>();
            SelectCamp(UseType, Team, Index.Index);

            if (Inven.GetProcedureType() != E_ContentsType.DIGICHANGEPOS)
            {
                Team.CheckChangedTeamSetting(UseType, true);
            }

            GUIInventory guiInven = GUIManager.Instance.GetGUIElement<GUIInventory>();
            guiInven.OffAllSelectItem();
            LogicMainLobby logicMainLobby = LogicManager.Instance.Get<LogicMainLobby>();
            logicMainLobby.ShowSceneInfo(30000001,1);            
        }

        /// <summary>
        /// IsChangeTeamPos chooses the mode. In placement mode, a failed type check shows a message
        /// and clears the selection; otherwise the draderex selected in the detail logic is placed
        /// at index. In move mode, a negative slot for that draderex means it is not on the team,
        /// so nothing moves. Every exit from move mode resets IsChangeTeamPos.
        /// </summary>
        public void SelectCamp(eTeamUseType UseType, TeamSetting team, int index)
        {
            if(team.IsChangeTeamPos == false)
            {
                if (team.CheckEqualHasType(UseType, index) == false)
                {
                    Game.GUI.MessageBox.ShowConfirm(GameText.GetText(612));
                    team.SelectClear();
                    return;
                }

                LogicDraderexDetailInformation logicDraderex = IManager<LogicManager>.Instance.Get2<LogicDraderexDetailInformation>();
                team.TeamBatchDraderex(UseType, index, logicDraderex.GetSelectDraderex());

                team.HidePositionSelectButton();

                team.SelectClear();
                team.UpdateTeam(UseType);
                return;
            }

            LogicDraderexDetailInformation logicDraderexInfo = IManager<LogicManager>.Instance.Get2<LogicDraderexDetailInformation>();
            int posidx = team.GetSelectedSlotIndex(logicDraderexInfo.GetSelectDraderex().ID);
            if (posidx < 0)
            {
                team.IsChangeTeamPos = false;
                return;
            }

            team.ChangePosition(UseType, posidx, index);
            team.SelectClear();
            team.UpdateTeam(UseType);
            team.IsChangeTeamPos = false;
        }

        /// <summary>
        /// Toggles remove mode, following the same pattern as the position-swap toggle.
        /// </summary>
        public void OnClickShowRemoveButton()
        {
            IntIndex Index = UIButton.current.GetComponent<IntIndex>();

            TeamSetting Team = LogicManager.Instance.Get<TeamSetting>();
            if (Team.State == E_TeamSettingState.REMOVE)
            {
                Team.HideRemoveButton();
                Team.UpdateCurrentUseTeam();
                return;
            }

            if (Team.State != E_TeamSettingState.NONE)
            {
                Team.SelectClear();
                Team.HideFormationList();
                Team.ShowInventoryList();
            }

            Team.ShowRemoveButton();
        }

        /// <summary>
        /// The formation is always applied to the common team, whatever the current use type is.
        /// </summary>
        public void OnSelectFormation()
        {
            IntIndex selectbutton = UIButton.current.GetComponent<IntIndex>();
            TeamSetting Team = LogicManager.Instance.Get<TeamSetting>();
            Team.UpdateTeamFormation(eTeamUseType.TS_COMMON, selectbutton.Index);
            Team.UpdateSlotInfoFormation(eTeamUseType.TS_COMMON, selectbutton.Index);
        }
        
        public void OnClickShowLeaderSelect()
        {
            TeamSetting Team = LogicManager.Instance.Get<TeamSetting>();
            Team.ShowLeaderSelectButton();
        }

        /// <summary>
        /// The new leader comes from the parent slot's IntIndex, and the change is checked and sent
        /// at once.
        /// </summary>
        public void OnclickSelectNewLeader()
        {
            int newLeader = UIButton.current.transform.parent.GetComponent<IntIndex>().Index;
            TeamSetting Team = LogicManager.Instance.Get<TeamSetting>();
            eTeamUseType UseType = Team.GetCurTeamUseType();
            Team.ChangeLeader(UseType, newLeader);
            Team.HideLeaderSelectButton();

            Team.CheckChangedTeamSetting(UseType, true);
        }

        /// <summary>
        /// All work runs in the OK callback, so cancelling the dialog changes nothing. The lambda
        /// captures team and UseType as they were at click time.
        /// </summary>
        public void OnClickFormationConfirm()
        {
            TeamSetting team = LogicManager.Instance.Get<TeamSetting>();
            eTeamUseType UseType = team.GetCurTeamUseType();
                        
            Action okAction = () =>
            {
                Inventory Inven = LogicManager.Instance.Get<Inventory>();
                Inven.Show();
                Inven.InventoryUpdate(UseType);
                Inven.ShowInventoryButton();

                team.SelectClear();
                team.ExecuteFormationIndex();
                team.HideFormationList();
                team.SelectTabByTeamIndex(UseType, team.SelectTeamIndex(UseType));
                team.CheckChangedTeamSetting();

                LogicMainLobby logicMainLobby = LogicManager.Instance.Get<LogicMainLobby>();
                logicMainLobby.ShowSceneInfo(30000001, 1);
                return;
            };
            
            Game.GUI.MessageBox.ShowOKCancel(GameText.GetText(613), okAction);
        }

        /// <summary>
        /// Leaves the formation list without a dialog and without calling ExecuteFormationIndex,
        /// then refreshes the team of the current use type.
        /// </summary>
        public void OnClickFormationCancel()
        {
            TeamSetting Team = LogicManager.Instance.Get<TeamSetting>();
            eTeamUseType UseType = Team.GetCurTeamUseType();
            Inventory Inven = LogicManager.Instance.Get<Inventory>();
            Inven.Show();
            Inven.InventoryUpdate(UseType);
            Inven.ShowInventoryButton();

            Team.SelectClear();
            Team.HideFormationList();
            Team.UpdateTeam(UseType);
        }

        //empty click
        public void OnClickEmptyTeam()
        {
            TeamSetting team = LogicManager.Instance.Get<TeamSetting>();
            IntIndex Index = UIButton.current.gameObject.GetComponent<IntIndex>();
            eTeamUseType UseType = team.GetCurTeamUseType();

            // The team is emptied only when the dialog is confirmed.
            Action okAction = () =>
            {
                team.SelectClear();
                team.EmptyTeam(UseType);
                team.UpdateTeam(UseType);
                return;
            };

            Game.GUI.MessageBox.ShowOKCancel(GameText.GetText(614), okAction);
        }

        /// <summary>
        /// After this call, inventory item clicks are routed to OnDraderexBatchItemSelect.
        /// </summary>
        public void OnClickDraderexBatchButton()
        {
            GUIInventory guiInven = GUIManager.Instance.GetGUIElement<GUIInventory>();
            guiInven.SelectProcedure = OnDraderexBatchItemSelect;

            TeamSetting team = LogicManager.Instance.Get<TeamSetting>();
            IntIndex Index = UIButton.current.GetComponent<IntIndex>();
        }
        
        /// <summary>
        /// Static so it can serve as the SelectProcedure delegate. The draderex must pass
        /// Team.IsSelect, exist in the inventory as a DraderexItem, and have a Unit row with
        /// TeamsetAble. Any failure returns with no UI change. On success it is selected in the
        /// inventory, stored on the team, and the position buttons are shown.
        /// </summary>
        public static void OnDraderexBatchItemSelect(GameObject gameObject)
        {
            IntIndex Index = gameObject.GetComponent<IntIndex>();
            GUIItemInfo guiItem = gameObject.GetComponent<GUIItemInfo>();

            TeamSetting Team = LogicManager.Instance.Get<TeamSetting>();
            if (Team.IsSelect(guiItem.ID) == false)
            {
                return;
            }
            
            Inventory Inven = LogicManager.Instance.Get<Inventory>();
            if (Inven == null)
            {
                return;
            }

            DraderexItem draderex = Inven.GetItem(E_Type.DRADEREX, guiItem.ID) as DraderexItem;
            if (draderex == null)
            {
                return;
            }
                       
            Game.Table.Unit item = Game.Table.Manager.Get<Game.Table.Unit>(draderex.Data.Index);
            if (item == null)
            {
                return;
            }

            if (item.TeamsetAble == false)
            {
                return;
            }

            Inven.Show();
            Inven.OnSelectItem(guiItem.ID);
            Inven.SettingProcedure();

            Team.SelectClear();
            Team.SelectInvenDraderex = draderex;
            Team.ShowPositionSelectButton();
        }

        /// <summary>
        /// Static reset that clears the team selection, refreshes the current team and resets the
        /// inventory procedure.
        /// </summary>
        public static void AllCancel()
        {
            TeamSetting Team = LogicManager.Instance.Get<TeamSetting>();
            Team.SelectClear();
            Team.UpdateCurrentUseTeam();
            Inventory Inven = LogicManager.Instance.Get<Inventory>();
            Inven.SettingProcedure();
        }
    }
}

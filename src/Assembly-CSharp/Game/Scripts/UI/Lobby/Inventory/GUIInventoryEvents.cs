/*
 * Event handlers for the DigiVice inventory screen. They cover the tab buttons, the decompose,
 * sell, reposition and lock modes, buying slots, and the emblem list and exchange views. Public
 * instance methods are wired to buttons, while the static ones take an item's GameObject and read
 * its GUIItemInfo. Mode switches set the Inventory logic's procedure type, call SettingProcedure,
 * rebuild the list and show a scene info id. Actions that send a packet (slot purchase,
 * decomposition, sale and lock toggle) send it only from a confirmation dialog's OK callback.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using Game;
using Game.User;
using Game.GUI;
using Game.Network;
using Game.Scene;
using Game.Table;
using Share;
using static Share.Const_Inventory;
using Action = System.Action;
using Share.Packet.CtoS;


namespace Game.Lobby
{
    public class GUIInventoryEvents : MonoBehaviour
    {
        // ---
        private static Action _selectProcedure;

        // ============================================================
        // 버튼 호출
        // ============================================================
        public void OnClickDraderexBtn()
        {
            var teamSetting = IManager<LogicManager>.Instance.Get<TeamSetting>();
            var useType = teamSetting.GetCurTeamUseType();

            var inventory = IManager<LogicManager>.Instance.Get<Inventory>();
            // The tab number is saved under the DGViceSortBtn key and passed to ShowBtnView. The
            // Data and DigiCore handlers use 2 and 3 the same way.
            SaveData.Instance.SetInt("DGViceSortBtn", 1);
            inventory.ShowBtnView(1);
            // ----
            var contentsType= inventory.GetProcedureType();
            // In DIGISELL mode the list is refreshed through the sell-selection variant, which
            // takes no team use type. Every other mode refreshes for the current team's use type.
            if (E_ContentsType.DIGISELL== contentsType)
            {
                inventory.InventoryUpdate_SelectedSell( Share.Const_Inventory.E_Type.DRADEREX );
            }
            else
            {
                inventory.InventoryUpdate(useType, Share.Const_Inventory.E_Type.DRADEREX);
            }
            // ---
            teamSetting.UpdateCurrentUseTeam();
        }

        /// <summary>
        /// Same sequence as OnClickDraderexBtn, with tab number 2 saved and shown.
        /// </summary>
        public void OnClickDataBtn()
        {
            var teamSetting = IManager<LogicManager>.Instance.Get<TeamSetting>();
            var useType = teamSetting.GetCurTeamUseType();

            var inventory = IManager<LogicManager>.Instance.Get<Inventory>();
            SaveData.Instance.SetInt("DGViceSortBtn", 2);
            inventory.ShowBtnView(2);
            // ---
            var contentsType = inventory.GetProcedureType();
            if (E_ContentsType.DIGISELL == contentsType)
            {
                inventory.InventoryUpdate_SelectedSell(Share.Const_Inventory.E_Type.DRADEREX);
            }
            else
            {
                inventory.InventoryUpdate(useType, Share.Const_Inventory.E_Type.DRADEREX);
            }
            // ---
            teamSetting.UpdateCurrentUseTeam();
        }
        /// <summary>
        /// Same sequence as OnClickDraderexBtn, with tab number 3 saved and shown.
        /// </summary>
        public void OnClickDigiCoreBtn()
        {
            var teamSetting = IManager<LogicManager>.Instance.Get<TeamSetting>();
            var useType = teamSetting.GetCurTeamUseType();

            var inventory = IManager<LogicManager>.Instance.Get<Inventory>();
            SaveData.Instance.SetInt("DGViceSortBtn", 3);
            inventory.ShowBtnView(3);
            //---
            var contentsType = inventory.GetProcedureType();
            if (E_ContentsType.DIGISELL == contentsType)
            {
                inventory.InventoryUpdate_SelectedSell(Share.Const_Inventory.E_Type.DRADEREX);
            }
            else
            {
                inventory.InventoryUpdate(useType, Share.Const_Inventory.E_Type.DRADEREX);
            }
            // ---
            teamSetting.UpdateCurrentUseTeam();
        }

        /// <summary>
        /// Toggles between the formation and inventory views. In FORMATION state it returns to the
        /// inventory list and its buttons. Otherwise it opens the formation list and hides the
        /// inventory and its buttons.
        /// </summary>
        public void OnClickTypeButton()
        {
            var teamSetting = IManager<LogicManager>.Instance.Get<TeamSetting>();
            var inventory = IManager<LogicManager>.Instance.Get<Inventory>();

            if (teamSetting.State == E_TeamSettingState.FORMATION)
            {
                teamSetting.HideFormationList();
                teamSetting.ShowInventoryList();
                teamSetting.SelectClear();
                teamSetting.UpdateCurrentUseTeam();
                inventory.ShowInventoryButton();
            }
            else
            {
                // In NONE state the selection is left as it is; any other state that isn't
                // FORMATION clears it first.
                if (teamSetting.State != E_TeamSettingState.NONE)
                    teamSetting.SelectClear();

                var intIdx = UIButton.current.GetComponent<IntIndex>();
                
                teamSetting.ShowFormationList();

                inventory.Hide();
                inventory.HideInventoryButton();
                var logicMainLobby = IManager<LogicManager>.Instance.Get<LogicMainLobby>();
                // Each view in this class shows its own scene info id through LogicMainLobby, and
                // the formation list uses 30000004.
                logicMainLobby.ShowSceneInfo(30000004, 1);
            }
        }

        public void OnClickShowLeaderSelect()
        {
            var teamSetting = IManager<LogicManager>.Instance.Get<TeamSetting>();
            // Leader and position selection buttons are toggled as a pair: this shows the leader
            // buttons and hides the position buttons.
            teamSetting.ShowLeaderSelectButton();
            teamSetting.HidePositionSelectButton();
        }

        public void OnHide()
        {
            var gui = IManager<GUIManager>.Instance.GetGUIElement<GUIInventory>();
            // The GUI's contents option is hidden before the Inventory logic hides itself.
            gui.HideContentsOption();

            var inventory = IManager<LogicManager>.Instance.Get<Inventory>();
            inventory.Hide();
        }

        // ---
        public static void OnInvenContentSelectItem(GameObject gameObject)
        {
            var info = gameObject.GetComponent<GUIItemInfo>();

            // Empty slots, where IsData is false, are ignored before InventoryContents receives
            // the item.
            if(info.IsData == false)
                return;

            var content = IManager<LogicManager>.Instance.Get<InventoryContents>();
            content.OnSelecedItem(info);
        }

        /// <summary>
        /// Opens the detail screen for a clicked Draderex, and eggs are ignored. The inventory and
        /// team setting are hidden and cleared first. Then the user's current Draderex is set from
        /// the item's ID and table index, the detail logic is pushed, and scene info 30000007 is
        /// shown.
        /// </summary>
        public static void OnDraderexDetailInformation(GameObject gameObject)
        {
            var info = gameObject.GetComponent<GUIItemInfo>();
            var intIdx = gameObject.GetComponent<IntIndex>();

            if (info.Type == Share.E_Type.EGG)
                return;

            // ---
            var inventory = IManager<LogicManager>.Instance.Get<Inventory>();
            inventory.OnSelectItem(info.ID);
            inventory.HideInventoryButton();
            inventory.Hide();

            var teamSetting = IManager<LogicManager>.Instance.Get<TeamSetting>();
            teamSetting.Hide();
            teamSetting.SetRenderActive(false);
            teamSetting.HideAllCharacterContentsButton();
            teamSetting.SelectClear();

            var userInventory = IManager<UserManager>.Instance.Get<Game.User.Inventory>();
            var selectItem = inventory.GetItem(Share.E_Type.DRADEREX, info.ID) as DraderexItem;
            // If the ID doesn't resolve to a DraderexItem, the handler stops here, after the
            // inventory and team setting have already been hidden.
            if (selectItem == null) return;
            userInventory.SetCurrentDraderexID(selectItem.ID, selectItem.Data.Index);

            LogicDraderexDetailInformation.PushDraderexDetailInformation(selectItem);


            var logicMainLobby = IManager<LogicManager>.Instance.Get2<LogicMainLobby>();
            logicMainLobby.ShowSceneInfo(30000007, 1);
        }

        // ---
        public static void OnPVPSelectItem(GameObject gameObject)
        {
            var inventory = IManager<LogicManager>.Instance.Get<Inventory>();
            var teamSetting = IManager<LogicManager>.Instance.Get<TeamSetting>();
            var info = gameObject.GetComponent<GUIItemInfo>();

            // An already selected item only shows text 70374 and stops; any other item hides the
            // inventory.
            if (info.IsSelect)
            {
                MessageBox.ShowConfirm(GameText.GetText(70374), NGUIText.Alignment.Automatic);
                return;
            }


            var selectItem = inventory.GetItem(Share.E_Type.DRADEREX, info.ID) as DraderexItem;
            inventory.Hide();
        }
        
        public void OnClickItem()
        {
            var gui = IManager<GUIManager>.Instance.GetGUIElement<GUIInventory>();
            // The GameObject this component is attached to is what GUIInventory receives as the
            // clicked item.
            gui.HandlingSelected(this.gameObject);
        }

        public void MarketOpen()
        {
            // Opens the main shop at tab 1 and hides the inventory contents, the inventory and the
            // team setting. OnclickAddSlot also uses it as the OK callback when carats are short.
            LogicMarket.PushMarket(E_ShopType.MAINSHOP, 1);

            var contents = IManager<GUIManager>.Instance.GetGUIElement<GUIInventoryContents>();
            contents.Hide();

            var inventory = IManager<LogicManager>.Instance.Get<Inventory>();
            inventory.Hide();

            var teamSetting = IManager<LogicManager>.Instance.Get<TeamSetting>();
            teamSetting.Hide();
        }

        /// <summary>
        /// Buys extra Draderex slots using three IntegerValue table entries. Entry 43 is compared
        /// with the user's carats and shown as the price, entry 42 is added to the slot count, and
        /// entry 44 is the cap. For example, with 100 slots, entry 42 set to 5 and a cap of 200,
        /// nextSlot is 105 and the dialog shows 100 and 105. With 198 slots, nextSlot is 203, so
        /// only the cap message appears.
        /// </summary>
        public void OnclickAddSlot()
        {
            var inventory = IManager<LogicManager>.Instance.Get<Inventory>();

            // action
            Action successAction = () =>
            {
                // Runs only from the final dialog's OK, after both the carat check and the cap
                // check have passed.
                TORROVEL.SingleMonoBehaviour<Http>.Instance.Send(new InvenAddDraderexSlot(), true, null);
            };

            var userInventory = IManager<UserManager>.Instance.Get<Game.User.Inventory>();

            // 비용
            var slotPrice = Table.Manager.Get<IntegerValue>(43);
            string slotPriceString = slotPrice.Value.ToString();

            // 캐럿 체크
            var userInfo = IManager<UserManager>.Instance.Get<Information>();
            // With too few carats, the dialog offers MarketOpen as its OK action, and no purchase
            // dialog is shown.
            if (userInfo.Carat < slotPrice.Value)
            {
                MessageBox.ShowOKCancel(GameText.GetText(600026), MarketOpen, null, 70030, 70031, true, NGUIText.Alignment.Automatic);

                return;
            }

            // 슬롯이 최대치 이면...
            slotPrice = Table.Manager.Get<IntegerValue>(42);
            int nextSlot = userInventory.UserSlotCount + slotPrice.Value;

            var slotLimitCount = Table.Manager.Get<IntegerValue>(44);
            // The cap is inclusive: nextSlot equal to entry 44 is allowed, and only a value above
            // it is refused with text 9000007.
            if (nextSlot > slotLimitCount.Value)
            {
                var confirmString = string.Format(GameText.GetText(9000007), slotLimitCount.Value);
                MessageBox.ShowOK(confirmString, null, null);
                return;
            }

            string buySlot = nextSlot.ToString();

            var oldNewText = string.Format(GameText.GetText(9000006), userInventory.UserSlotCount, buySlot);
            var mainText = string.Format(GameText.GetText(9000005), slotPriceString);
            // The dialog text is the price line from 9000005, three newlines, then the old and new
            // slot counts from 9000006.
            var confirm = mainText + "\n\n\n" + oldNewText;
            
            MessageBox.ShowOKCancel(confirm, successAction, null, 70030, 70031, true, NGUIText.Alignment.Automatic);
        }

        // --
        public void OnClickItemLockButton()
        {
            var gui = IManager<GUIManager>.Instance.GetGUIElement<GUIInventory>();
            // Locks nothing itself. It installs the static OnClickItemLock, which takes an item's
            // GameObject, as GUIInventory's SelectProcedure.
            gui.SelectProcedure = OnClickItemLock;
        }

        public void OnClickItemLockCancel()
        {
            var inventory = IManager<LogicManager>.Instance.Get<Inventory>();
            // Cancelling re-runs SettingProcedure, the same call that the lock dialog's cancel and
            // AllCancel make.
            inventory.SettingProcedure();
        }

        // --
        public void OnClickHasEmblemShow()
        {
            // Switches both the button set and the scroll view to the emblem list. Scene info
            // 30000005 is shared with the emblem exchange view.
            var gui = IManager<GUIManager>.Instance.GetGUIElement<GUIInventory>();
            gui.ShowToggleDigiviceBtn(GUIInventory.eDigiviceBtnType.EMBLEM_LIST);
            gui.ShowToggleDigiviceScrollView(GUIInventory.eDigiviceScrollViewType.EMBLEM_LIST);
            // ---
            var logicMainLobby = IManager<LogicManager>.Instance.Get<LogicMainLobby>();
            logicMainLobby.ShowSceneInfo(30000005, 1);
        }

        public void OnClickHasDraderexShow()
        {
            BackDefaultDigiVice();          // 어차피 같은 동작임으로...
        }

        /// <summary>
        /// Restores the DigiVice buttons for the current team use type. TS_COMMON gets DEFAULT
        /// buttons with scene info 30000001, and TS_INFINITY gets INFINITY buttons with 30000017.
        /// Both use the DEFAULT scroll view, and any other use type changes nothing.
        /// </summary>
        private void BackDefaultDigiVice()
        {
            var gui = IManager<GUIManager>.Instance.GetGUIElement<GUIInventory>();
            var teamSetting = IManager<LogicManager>.Instance.Get<TeamSetting>();

            var teamType = teamSetting.GetCurTeamUseType();
            if (eTeamUseType.TS_COMMON == teamType)
            {
                gui.ShowToggleDigiviceBtn(GUIInventory.eDigiviceBtnType.DEFAULT);
                gui.ShowToggleDigiviceScrollView(GUIInventory.eDigiviceScrollViewType.DEFAULT);
                // ---
                var logicMainLobby = IManager<LogicManager>.Instance.Get<LogicMainLobby>();
                logicMainLobby.ShowSceneInfo(30000001, 1);
            }
            else if (eTeamUseType.TS_INFINITY == teamType)
            {
                gui.ShowToggleDigiviceBtn(GUIInventory.eDigiviceBtnType.INFINITY);
                gui.ShowToggleDigiviceScrollView(GUIInventory.eDigiviceScrollViewType.DEFAULT);
                // ---
                var logicMainLobby = IManager<LogicManager>.Instance.Get<LogicMainLobby>();
                logicMainLobby.ShowSceneInfo(30000017, 1);
            }
            
        }


        // 디지몬 분해
        public void OnClickDraderexDeCompProcess()
        {
            var gui = IManager<GUIManager>.Instance.GetGUIElement<GUIInventory>();

            gui.ShowToggleDigiviceBtn(GUIInventory.eDigiviceBtnType.DECOMP);

            var inventory = IManager<LogicManager>.Instance.Get<Inventory>();
            // In each mode switch here, SetProcedureType comes before SettingProcedure, and the
            // list refresh for that mode comes after.
            inventory.SetProcedureType(E_ContentsType.DECOMP);
            inventory.SettingProcedure();
            inventory.DeCompInventoryUpdate();

            var logicMainLobby = IManager<LogicManager>.Instance.Get<LogicMainLobby>();
            logicMainLobby.ShowSceneInfo(30000002, 1);

            
        }

        // 디지몬 판매
        public void OnClickDraderexSellProcess()
        {
            var gui = IManager<GUIManager>.Instance.GetGUIElement<GUIInventory>();

            gui.ShowToggleDigiviceBtn(GUIInventory.eDigiviceBtnType.DIGI_SELL);

            var inventory = IManager<LogicManager>.Instance.Get<Inventory>();
            inventory.SetProcedureType(E_ContentsType.DIGISELL);
            inventory.SettingProcedure();
            // Sell mode rebuilds with the sell-selection refresh, the same one the tab buttons
            // choose while in DIGISELL.
            inventory.InventoryUpdate_SelectedSell( Share.Const_Inventory.E_Type.DRADEREX );

            var logicMainLobby = IManager<LogicManager>.Instance.Get<LogicMainLobby>();
            logicMainLobby.ShowSceneInfo(30000003, 1);
        }

        // 배치 변경 진행
        public void OnClickDispositonProcess()
        {
            var gui = IManager<GUIManager>.Instance.GetGUIElement<GUIInventory>();

            gui.ShowToggleDigiviceBtn(GUIInventory.eDigiviceBtnType.DIGI_CHANGEPOS);

            var inventory = IManager<LogicManager>.Instance.Get<Inventory>();
            inventory.SetProcedureType(E_ContentsType.DIGICHANGEPOS);
            inventory.SettingProcedure();

            // # 선택 된 아이템은 초기화 시켜 주고...현재 배치 팀을 보여 준다!
            var teamSetting = IManager<LogicManager>.Instance.Get<TeamSetting>();
            teamSetting.SelectClear();

            var teamType = teamSetting.GetCurTeamUseType();
            // Unlike the decompose and sell modes, reposition mode clears the team selection and
            // refreshes for the current team use type.
            inventory.InventoryUpdate(teamType, Share.Const_Inventory.E_Type.DRADEREX);

            var logicMainLobby = IManager<LogicManager>.Instance.Get<LogicMainLobby>();
            logicMainLobby.ShowSceneInfo(30000006, 1);
        }
        
 

        /// <summary>
        /// Maps a grade to a star string, from one star for CHILD up to seven for SPECIAL; any
        /// other value gives an empty string. Only the decompose and sell warning lists use it.
        /// </summary>
        string GetStrToGradeStr(E_DraderexGrade EvGrade)
        {
            switch (EvGrade)
            {
                case E_DraderexGrade.CHILD:
                    return "★";
                case E_DraderexGrade.CHILDHOOD:
                    return "★★";
                case E_DraderexGrade.GROWTH:
                    return "★★★";
                case E_DraderexGrade.MATURE:
                    return "★★★★";
                case E_DraderexGrade.PERFECT:
                    return "★★★★★";
                case E_DraderexGrade.FINALITY:
                    return "★★★★★★";
                case E_DraderexGrade.SPECIAL:
                    return "★★★★★★★";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Confirms decomposition of the IDs selected in DECOMP mode. A null GUI returns at once,
        /// and an empty selection shows text 124 and sends nothing.
        /// </summary>
        public void OnClickDraderexDeCompOK()
        {
            var inventory = IManager<LogicManager>.Instance.Get<Inventory>();

            var gui = IManager<GUIManager>.Instance.GetGUIElement<GUIInventory>();
            if (gui == null)
                return;
            
            var SelectedDeCompDraderexs = gui.GetSelectedDraderexs(E_ContentsType.DECOMP);
            StringBuilder markString = new StringBuilder();
            // Items whose grade enum value is PERFECT or higher are listed as stars followed by
            // the name, padded to 10 characters, one per line, for example "★★★★★ Name". IDs that
            // don't resolve to a DraderexItem are left out of this list but are still sent in the
            // packet.
            for (int i = 0; i < SelectedDeCompDraderexs.Count; i++)
            {
                var item = inventory.GetItem(Share.E_Type.DRADEREX, SelectedDeCompDraderexs[i]);
                if (item == null)
                    continue;

                var draderexItem = item as DraderexItem;
                if (draderexItem == null)
                    continue;

                var tableData = Table.Manager.Get<Unit>(draderexItem.Index());
                if (tableData.EvGrade >= E_DraderexGrade.PERFECT)
                {
                    markString.AppendFormat("{1} {0,-10} \n", GameText.GetText(tableData.NameStringIndex), GetStrToGradeStr(tableData.EvGrade));
                }
            }

            if (SelectedDeCompDraderexs.Count == 0)
            {
                MessageBox.ShowConfirm(GameText.GetText(124), NGUIText.Alignment.Automatic);
            }
            else
            {
                // # 분해 Packet Request
                Action deCompAction = () =>
                {
                    // ---
                    var packet = new DraderexDisassemble();
                    for (int i = 0; i < SelectedDeCompDraderexs.Count; i++)
                    {
                        // Every selected ID is cast to int for the packet's DraderexID list,
                        // whether or not it appeared in the warning list.
                        packet.DraderexID.Add((int)SelectedDeCompDraderexs[i]);
                    }
                    TORROVEL.SingleMonoBehaviour<Http>.Instance.Send(packet, true, null);
                };

                // A non-empty warning list puts text 125 and the list before confirmation text
                // 106; otherwise only 106 is shown. Both dialogs run deCompAction on OK.
                if (markString.ToString().Length != 0 )
                {
                    MessageBox.ShowOKCancel(GameText.GetText(125) + "\n" + markString.ToString() + GameText.GetText(106), deCompAction, null, 70030, 70031, true, NGUIText.Alignment.Automatic);

                }
                else
                {
                    MessageBox.ShowOKCancel(GameText.GetText(106), deCompAction, null, 70030, 70031, true, NGUIText.Alignment.Automatic);
                }
            }            
        }

        /// <summary>
        /// Shared exit path for the decompose and sell cancel buttons and the reposition OK. It
        /// sets the DRADEREXDETAILINFOMATION procedure, rebuilds the full list and re-applies the
        /// current team. It then shows scene info 30000017 for TS_INFINITY and 30000001 for any
        /// other use type.
        /// </summary>
        protected void ReturnDegimoDefautInventory()
        {
            var gui = IManager<GUIManager>.Instance.GetGUIElement<GUIInventory>();
            gui.ShowToggleDigiviceBtn(GUIInventory.eDigiviceBtnType.DEFAULT);

            var inventory = IManager<LogicManager>.Instance.Get<Inventory>();
            inventory.SetProcedureType(E_ContentsType.DRADEREXDETAILINFOMATION);
            inventory.SettingProcedure();
            inventory.InventoryUpdate();

            var teamSetting = IManager<LogicManager>.Instance.Get<TeamSetting>();
            var teamType = teamSetting.GetCurTeamUseType();
            teamSetting.UpdateTeam(teamType);

            var logicMainLobby = IManager<LogicManager>.Instance.Get<LogicMainLobby>();
            if (teamType == eTeamUseType.TS_INFINITY)
                logicMainLobby.ShowSceneInfo(30000017, 1);
            else
                logicMainLobby.ShowSceneInfo(30000001, 1);
        }
        
        public void OnClickDraderexDeCompCancle()
        {
            ReturnDegimoDefautInventory();
        }

        public void OnClickExchageEmblemView()
        {
            var gui = IManager<GUIManager>.Instance.GetGUIElement<GUIInventory>();
            gui.ShowToggleDigiviceBtn(GUIInventory.eDigiviceBtnType.EMBLEM_EXCHAGE);
            gui.ShowToggleDigiviceScrollView(GUIInventory.eDigiviceScrollViewType.EMBLEM_EXCHAGE);
            // ---
            var logicMainLobby = IManager<LogicManager>.Instance.Get<LogicMainLobby>();
            logicMainLobby.ShowSceneInfo(30000005, 1);
        }


        /// <summary>
        /// Toggles an item's lock after confirmation. The ID is looked up as a Draderex first, then
        /// as an egg, and an ID matching neither is ignored. Eggs can't be toggled while the
        /// Draderex tab is active.
        /// </summary>
        public static void OnClickItemLock(GameObject gameobject)
        {
            var info = gameobject.GetComponent<GUIItemInfo>();

            var inventory = IManager<LogicManager>.Instance.Get<Inventory>();
            var item = inventory.GetItem(Share.E_Type.DRADEREX, info.ID);

            if (item == null)
            {
                item = inventory.GetItem(Share.E_Type.EGG, info.ID);
            }

            if (item == null)
                return;

            if (inventory.CurrentTabType == Share.Const_Inventory.E_Type.DRADEREX && item.Type == Share.E_Type.EGG)
                return;

            Action onClickOK = () =>
            {
                // The new state is the opposite of LockState read when OK is pressed: a LOCK item
                // sends false, and anything else sends true.
                var lockSetting = (item.LockState == E_DraderexState.LOCK) ? false : true;

                if (item.Type == Share.E_Type.DRADEREX)
                {
                    TORROVEL.SingleMonoBehaviour<Http>.Instance.Send(new InvenDraderexLock((int)item.ID, lockSetting), true, null);
                }
                else if (item.Type == Share.E_Type.EGG)
                {
                    TORROVEL.SingleMonoBehaviour<Http>.Instance.Send(new InvenEggLock((int)item.ID, lockSetting), true, null);
                }
            };

            Action onClickCancel = () =>
            {
                inventory.SettingProcedure();
            };

            // The dialog text follows the current state: 606 for locked items and 607 otherwise.
            // Cancelling re-runs SettingProcedure.
            if (item.LockState == E_DraderexState.LOCK)
            {
                MessageBox.ShowOKCancel(GameText.GetText(606), onClickOK, onClickCancel, 70030, 70031, true, NGUIText.Alignment.Automatic);
            }
            else
            {
                MessageBox.ShowOKCancel(GameText.GetText(607), onClickOK, onClickCancel, 70030, 70031, true, NGUIText.Alignment.Automatic);
            }
        }

        /// <summary>
        /// Resets lock mode and item selection in the inventory, then cancels the team setting side
        /// through GUITeamSettingEvents.AllCancel.
        /// </summary>
        public void AllCancel()
        {
            OnClickItemLockCancel();

            var inventory = IManager<LogicManager>.Instance.Get<Inventory>();
            inventory.SettingProcedure();
            inventory.OffSelectItem();

            GUITeamSettingEvents.AllCancel();
        }

        public void OnClickSortBtn()
        {
            var gui = IManager<GUIManager>.Instance.GetGUIElement<GUISortPopUp>();
            if (gui == null)
                return;

            gui.Show();
        }

        /// <summary>
        /// Confirms the sale of the IDs selected in DIGISELL mode. Grades of PERFECT or higher are
        /// listed first, as in decomposition, and the coin total from GetSelectedSellMoney fills
        /// text 30000025.
        /// </summary>
        public void OnClickDraderexSellOK()
        {
            var inventory = IManager<LogicManager>.Instance.Get<Inventory>();

            var gui = IManager<GUIManager>.Instance.GetGUIElement<GUIInventory>();
            if (gui == null)
                return;


            var SelectedSellDraderexs = gui.GetSelectedDraderexs(E_ContentsType.DIGISELL);

            Action onClickOK = () =>
            {
                if (SelectedSellDraderexs.Count == 0)
                {
                    return;
                }

                // ##
                List<int> iberlist = new List<int>();
                for (int i = 0; i < SelectedSellDraderexs.Count; i++)
                {
                    iberlist.Add((int)SelectedSellDraderexs[i]);
                }

                TORROVEL.SingleMonoBehaviour<Http>.Instance.Send(new InvenDraderexSell(iberlist), true, null);
            };


            // Unlike decomposition, the empty-selection message here is a literal string rather
            // than a GameText id.
            if (SelectedSellDraderexs.Count == 0)
            {
                MessageBox.ShowConfirm("판매하실 디지몬을 선택해주세요", NGUIText.Alignment.Automatic);
                return;
            }

            // # ---
            StringBuilder markString = new StringBuilder();
            for (int i = 0; i < SelectedSellDraderexs.Count; i++)
            {
                var item = inventory.GetItem(Share.E_Type.DRADEREX, SelectedSellDraderexs[i]);
                if (item == null)
                    continue;

                var draderexItem = item as DraderexItem;
                if (draderexItem == null)
                    continue;

                var tableData = Table.Manager.Get<Unit>(draderexItem.Index());
                if (tableData.EvGrade >= E_DraderexGrade.PERFECT)
                {
                    markString.AppendFormat("{1} {0,-10} \n", GameText.GetText(tableData.NameStringIndex), GetStrToGradeStr(tableData.EvGrade));
                }

            }

            // Both dialogs end with texts 30000024 and 30000025; only the warning prefix differs.
            if (markString.ToString().Length != 0)
            {
                var sellCoin = gui.GetSelectedSellMoney();
                MessageBox.ShowOKCancel(GameText.GetText(125) + "\n" + markString.ToString() + GameText.GetText(30000024) + "\n" + string.Format(GameText.GetText(30000025), sellCoin)
                    , onClickOK, null, 70030, 70031, true, NGUIText.Alignment.Automatic);

            }
            else
            {
                var sellCoin = gui.GetSelectedSellMoney();
                MessageBox.ShowOKCancel(GameText.GetText(30000024) + "\n" + string.Format(GameText.GetText(30000025), sellCoin)
                    , onClickOK, null, 70030, 70031, true, NGUIText.Alignment.Automatic);
            }
        }

        public void OnClickDraderexSellCancle()
        {
            ReturnDegimoDefautInventory();
        }

        // 변경
        public void OnClickDraderexPosModifyOK()
        {
            // Returns to the default inventory and then to the default DigiVice buttons. Both
            // calls show a scene info id, and BackDefaultDigiVice's call runs last. The selection
            // buttons are hidden before CheckChangedTeamSetting runs.
            ReturnDegimoDefautInventory();
            BackDefaultDigiVice();      // 기본 디지바이스 첫 화면으로 돌아 가기~

            // ---
            var teamSetting = IManager<LogicManager>.Instance.Get<TeamSetting>();
            teamSetting.HidePositionSelectButton();
            teamSetting.HideLeaderSelectButton();

            // # ---
            teamSetting.CheckChangedTeamSetting();
        }

        /// <summary>
        /// Picks a Draderex to move in reposition mode, and only while the Draderex tab is active.
        /// It records the Draderex in the detail logic and in TeamSetting.SelectInvenDraderex, and
        /// makes it the only selected item. It then calls ShowPositionSelectButtonExceptPlayer with
        /// its ID.
        /// </summary>
        public static void OnClickDraderexChangePos(GameObject gameobject)
        {
            GUIItemInfo info = gameobject.GetComponent<GUIItemInfo>();

            var inventory = IManager<LogicManager>.Instance.Get<Inventory>();
            var item = inventory.GetItem(Share.E_Type.DRADEREX, info.ID);

            if (item == null)
                return;

            if (inventory.CurrentTabType != Share.Const_Inventory.E_Type.DRADEREX)
                return;

            DraderexItem draderexItem = item as DraderexItem;

            var logicDID = IManager<LogicManager>.Instance.Get2<LogicDraderexDetailInformation>();
            logicDID.SetSelectDraderex(draderexItem);

            var teamSetting = IManager<LogicManager>.Instance.Get<TeamSetting>();        
            // A slot index below zero sets IsChangeTeamPos to false, and an index of zero or above
            // sets it to true.
            int selectSlotIndex = teamSetting.GetSelectedSlotIndex(draderexItem.ID);
            if (selectSlotIndex < 0)
            {
                teamSetting.IsChangeTeamPos = false;
            }
            else
            {
                teamSetting.IsChangeTeamPos = true;
            }

            inventory.SetChangeBtnShowState(true);

            var gui = IManager<GUIManager>.Instance.GetGUIElement<GUIInventory>();
            gui.OffAllSelectItem();
            info.OnSelectItem();

            teamSetting.Show();
            teamSetting.SelectInvenDraderex = draderexItem;
            teamSetting.HidePositionSelectButton();
            teamSetting.HideLeaderSelectButton();

            teamSetting.ShowPositionSelectButtonExceptPlayer(draderexItem.ID);
        }

        /// <summary>
        /// Toggles an item's sell selection, up to 10 items. At 10, unselected items are silently
        /// refused, but selected ones can still be dropped. For example, with 10 selected, clicking
        /// a new item does nothing, while clicking a selected one brings the count to 9.
        /// </summary>
        public static void OnClickDraderexSelectSell(GameObject gameobject)
        {
            GUIItemInfo info = gameobject.GetComponent<GUIItemInfo>();

            var inventory = IManager<LogicManager>.Instance.Get<Inventory>();
            var item = inventory.GetItem(Share.E_Type.DRADEREX, info.ID);

            if (item == null)
                return;

            if (inventory.CurrentTabType != Share.Const_Inventory.E_Type.DRADEREX)
                return;

            var gui = IManager<GUIManager>.Instance.GetGUIElement<GUIInventory>();
            var sellCount = gui.GetSelectedSellCount();
            if (sellCount >= 10 && !info.SellSelect) //  디지몬의 판매는 10개 제한
                return;

            info.SellSelect = !info.SellSelect;

            inventory.UpdateSellSelectedCount();
        }

        /// <summary>
        /// Same toggle and limit of 10 as selling, but a refused click shows text 138.
        /// </summary>
        public static void OnClickDraderexDecomp(GameObject gameobject)
        {
            GUIItemInfo info = gameobject.GetComponent<GUIItemInfo>();

            var inventory = IManager<LogicManager>.Instance.Get<Inventory>();
            var item = inventory.GetItem(Share.E_Type.DRADEREX, info.ID);

            if (item == null)
                return;

            if (inventory.CurrentTabType != Share.Const_Inventory.E_Type.DRADEREX)
                return;

            var gui = IManager<GUIManager>.Instance.GetGUIElement<GUIInventory>();
            var decompCount = gui.GetSelectedDecompCount();
            if (decompCount >= 10 && !info.DecompSelect)
            {
                MessageBox.ShowConfirm(GameText.GetText(138), NGUIText.Alignment.Automatic);
                return;
            }

            info.DecompSelect = !info.DecompSelect;


            inventory.UpdateDecompSelectedCount();
        }


        public void OnExchageEmblemValuePlus()
        {
            // The exchange amount and the exchange itself live in GUIInventory; these three
            // handlers only forward to it.
            var gui = IManager<GUIManager>.Instance.GetGUIElement<GUIInventory>();
            gui.OnExchageEmblemValuePlus();
        }

        public void OnExchageEmblemValueMinus()
        {
            var gui = IManager<GUIManager>.Instance.GetGUIElement<GUIInventory>();
            gui.OnExchageEmblemValueMinus();
        }

        public void OnClickExchageEmblem()
        {
            var gui = IManager<GUIManager>.Instance.GetGUIElement<GUIInventory>();
            gui.OnExchageEmblemProcess();
        }
    }
}

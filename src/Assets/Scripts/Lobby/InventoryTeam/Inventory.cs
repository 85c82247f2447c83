/*
 * Lobby-side controller that sits between the user's item data (Game.User.Inventory) and the
 * inventory window (GUIInventory). A refresh takes the items for the current tab, sorts them with
 * the shared static sort settings, moves items the user's team cannot find to the end, and hands
 * the list to the UI view chosen by the team use type and the content type. The content type, set
 * by SetProcedureType, also decides which slot-selection callback SettingProcedure installs on the
 * UI. Selection is tracked by a single slot ID, where -1 means nothing is selected. OnBegin must
 * run before most members, since they read the data and UI references it fills in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.User;
using Game.Lobby;
using Game.Network;
using Game.Network.Packet.Reference;
using Game.Network.Packet.Command.Send;
using Game.Network.Packet.Command.Result;
using melvabex.storage;
using NLibrary;
using Game.Table;
using Packet.PTTable.Character;
using Share;
using Packet;
using UnityEngine;

namespace Game.Lobby
{
    public class Inventory : GameLogicIElement
    {
        private Game.User.Inventory m_inventory = null;
        private GUIInventory m_uiInventory = null;
        private Game.User.Team m_team;

        /// <summary>
        /// The sort settings are static, so every Inventory instance shares them and they outlive a
        /// re-created controller. LoadSaveSortType fills all three from saved data, and each
        /// refresh passes them to InventorySort.
        /// </summary>
        public static e_InvenPropertyType mSortPropertyType = e_InvenPropertyType.IP_FIRE;

        public static e_DraderexSortType mDraderexSortType = e_DraderexSortType.DRADEREX_BASIC;
        public static e_InvenSortType mSortTypeAttr = e_InvenSortType.IS_GRADE;

        private int m_multiRemoveItemKey = 0;       // 다중 삭제 처리중 아이템 키 값. 임시로 
        private Action<GameObject> m_currentProcedure;
        private E_ContentsType m_contenstType;

        /// <summary>
        /// Tab whose items are shown. The private GetItem(long), GetTypeItem and the parameterless
        /// refresh paths read it, and InventoryUpdate_Common, InventoryUpdate_Infinity and
        /// InventoryUpdate_SelectedSell overwrite it.
        /// </summary>
        public Share.Const_Inventory.E_Type CurrentTabType;
        
        /// <summary>
        /// ID of the highlighted slot, or -1 when none. Every refresh except the sell view resets
        /// it to -1.
        /// </summary>
        public long CurrentSelectSlotID
        {
            get
            {
                return m_selectSlotID;
            }
        }
        public bool IsPressDispositon
        { set; get; }
        /// <summary>
        /// True while the inventory window's own GameObject is active, whatever the state of its
        /// parents.
        /// </summary>
        public bool IsShow
        {
            get
            {
                return m_uiInventory.gameObject.activeSelf;
            }
        }

        public System.Collections.Generic.Dictionary<int, GUIItemInfo> SlotList
        {
            get
            {
                return m_uiInventory.SlotList;
            }
        }

        #region Overrid method
        public GUIItemInfo GetGUIItemInfo(long id)
        {
            return m_uiInventory.GetGUIItemInfo(id);
        }
        public void Show()
        {
            m_uiInventory.Show();
        }

        public void SetChangeBtnShowState(bool bFlag)
        {
            m_uiInventory.SetChangeBtnShowState(bFlag);
        }
        public void Hide()
        {
            m_uiInventory.Hide();
        }

        public void ShowInventoryButton()
        {
            m_uiInventory.ShowInventoryButton();
        }

        public void HideInventoryButton()
        {
            m_uiInventory.HideInventoryButton();
        }

        /// <summary>
        /// True while the number of DRADEREX entries is below the user's slot limit. For example,
        /// 50 slots holding 50 gives false and holding 49 gives true; other item types do not count
        /// toward the limit.
        /// </summary>
        public bool IsEmptySlot()
        {
            if (m_inventory.UserSlotCount <= GetDraderexItemCount())
                return false;
            else
                return true;
        }


        private System.Collections.Generic.List<long> m_lockDraderexList = new System.Collections.Generic.List<long>();

        /// <summary>
        /// -1 is the no-selection marker that OffSelectItem and the parameterless OnSelectItem
        /// check for.
        /// </summary>
        private long m_selectSlotID = -1;

        #endregion
        /// <summary>
        /// Clears the highlight on the slot whose ID matches the stored selection but leaves
        /// m_selectSlotID set, so the parameterless OnSelectItem can restore it.
        /// </summary>
        public void OffSelectItem()
        {
            if (m_selectSlotID == -1)
            {
                return;
            }

            foreach (var slot in m_uiInventory.SlotList.Values)
            {
                if (slot.ID == m_selectSlotID)
                {
                    slot.OffSelectItem();
                }
            }
        }

        /// <summary>
        /// One pass over the slots turns off the old highlight and turns on the new one. The ID is
        /// stored only afterwards, so the loop still sees the previous selection; selecting the
        /// already-selected ID switches it off and back on in the same iteration.
        /// </summary>
        public void OnSelectItem(long slotid)
        {
            foreach (var slot in m_uiInventory.SlotList.Values)
            {
                if (slot.ID == m_selectSlotID)
                {
                    slot.OffSelectItem();
                }

                if (slot.ID == slotid)
                {
                    slot.OnSelectItem();
                }
            }

            m_selectSlotID = slotid;
        }

        /// <summary>
        /// Re-applies the highlight for the stored selection, for example after OffSelectItem. It
        /// does nothing when nothing is selected.
        /// </summary>
        public void OnSelectItem ()
        {
            if( m_selectSlotID == -1 )
            {
                return;
            }

            foreach (var slot in m_uiInventory.SlotList.Values)
            {
                if (slot.ID == m_selectSlotID)
                {
                    slot.OnSelectItem();
                }
            }
        }

        public void SetProcedureType(E_ContentsType type)
        {
            m_contenstType = type;
        }
        public E_ContentsType GetProcedureType()
        {
            return m_contenstType;
        }

        /// <summary>
        /// Reads the three sort settings from SaveData under fixed keys, falling back to 0 when a
        /// key is missing. Each int is cast to its enum without any range check.
        /// </summary>
        public void LoadSaveSortType()
        {
            mSortTypeAttr = (e_InvenSortType)SaveData.Instance.GetInt("DGViceSortType", 0);
            mSortPropertyType = (e_InvenPropertyType)SaveData.Instance.GetInt("DGViceSortProperty", 0);
            mDraderexSortType = (e_DraderexSortType)SaveData.Instance.GetInt("DGViceSortDraderexType", 0);
        }

        /// <summary>
        /// Installs the slot-selection callback that matches the current content type, so
        /// SetProcedureType must be called first. Content types not listed leave the previous
        /// callback in place, and nothing happens until OnBegin has found the UI.
        /// </summary>
        public void SettingProcedure()
        {
            if( m_uiInventory == null )
            {
                return;
            }

            switch (m_contenstType)
            {
                case E_ContentsType.DRADEREXDETAILINFOMATION:
                    m_uiInventory.SelectProcedure = GUIInventoryEvents.OnDraderexDetailInformation;
                    break;
                case E_ContentsType.EVOLUTION:
                    m_uiInventory.SelectProcedure = GUIEvolutionEvents.OnSelectedItem;
                    break;
                case E_ContentsType.DECOMP:
                    m_uiInventory.SelectProcedure = GUIInventoryEvents.OnClickDraderexDecomp;
                    break;
                case E_ContentsType.DIGISELL:
                    m_uiInventory.SelectProcedure = GUIInventoryEvents.OnClickDraderexSelectSell;
                    break;
                case E_ContentsType.DIGICHANGEPOS:
                    m_uiInventory.SelectProcedure = GUIInventoryEvents.OnClickDraderexChangePos;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Looks the ID up under the item types that belong to CurrentTabType: DRADEREX for that
        /// tab, and for the ITEM tab EGGROOM_TIME first, then EGGROOM_OVERPERCENT. Any other tab,
        /// or no match, gives null.
        /// </summary>
        private Game.User.IItem GetItem(long id)
        {
            switch (CurrentTabType)
            {
                case Const_Inventory.E_Type.DRADEREX:
                    {
                        Game.User.IItem item = m_inventory.GetItem(Share.E_Type.DRADEREX, id);

                        if (item != null)
                            return item;
                    }
                    break;
                case Const_Inventory.E_Type.ITEM:
                    {
                        Game.User.IItem item = m_inventory.GetItem(Share.E_Type.EGGROOM_TIME, id);

                        if (item != null)
                            return item;

                        item = m_inventory.GetItem(Share.E_Type.EGGROOM_OVERPERCENT, id);

                        if (item != null)
                            return item;
                    }
                    break;
                default:
                    break;
            }
            return null;
        }

        /// <summary>
        /// Returns both the scroll view and the button bar to their DEFAULT layouts. It does
        /// nothing before the UI exists.
        /// </summary>
        public void ResetDefaultShow()
        {
            if (m_uiInventory == null)
            {
                return;
            }

            m_uiInventory.ShowToggleDigiviceScrollView(GUIInventory.eDigiviceScrollViewType.DEFAULT);
            m_uiInventory.ShowToggleDigiviceBtn(GUIInventory.eDigiviceBtnType.DEFAULT);
        }

        /// <summary>
        /// A null item is ignored rather than passed to the data inventory.
        /// </summary>
        public void AddItem(Game.User.IItem item)
        {
            if (item == null)
                return;

            m_inventory.AddItem(item);
        }

        /// <summary>
        /// Counts entries of any type whose Index() equals the given value.
        /// </summary>
        public int GetItemCountByIndex(int index)
        {
            int nCount = 0;

            foreach (System.Collections.Generic.KeyValuePair<KeyValuePair<Share.E_Type, long>, IItem> iter in m_inventory.ItemList)
            {
                if (index == iter.Value.Index())
                    nCount++;
            }
            return nCount;
        }

        /// <summary>
        /// Counts only DRADEREX entries. This is the figure compared with UserSlotCount in
        /// IsEmptySlot and shown by the collection counter.
        /// </summary>
        public int GetDraderexItemCount()
        {
            int nCount = 0;
            foreach (System.Collections.Generic.KeyValuePair<KeyValuePair<Share.E_Type, long>, IItem> iter in m_inventory.ItemList)
            {
                if (iter.Value.Type == Share.E_Type.DRADEREX)
                    nCount++;
            }
            return nCount;
        }
        /// <summary>
        /// DRADEREX is counted explicitly and every other tab type gets the remainder. For example,
        /// 30 entries with 12 DRADEREX give 12 for the DRADEREX tab and 18 for ITEM.
        /// </summary>
        public int GetItemCount(Const_Inventory.E_Type type)
        {
            int nCount = 0;
            foreach (System.Collections.Generic.KeyValuePair<KeyValuePair<Share.E_Type, long>, IItem> iter in m_inventory.ItemList)
            {
                if (iter.Value.Type == Share.E_Type.DRADEREX)
                    nCount++;
            }

            if (type == Const_Inventory.E_Type.DRADEREX)
                return nCount;

            return m_inventory.ItemList.Count - nCount;
        }

        public Game.User.IItem GetItem(Share.E_Type type, long id )
        {
            return m_inventory.GetItem(type, id);
        }

        /// <summary>
        /// Returns null both when no item matches and when the item is not of the requested type,
        /// because of the as cast.
        /// </summary>
        public Type GetItemCast<Type>(Share.E_Type type, long id)
            where Type : Game.User.IItem
        {
            Game.User.IItem item = m_inventory.GetItem(type, id);

            return item as Type;
        }

        /// <summary>
        /// Resolves a UI slot position to its data item; the slot's own Type and ID decide which
        /// item is returned.
        /// </summary>
        public Game.User.IItem GetItem(Share.E_Type type, int index)
        {
            if (m_uiInventory.SlotList[index] != null)
            {
                GUIItemInfo item = m_uiInventory.SlotList[index].GetComponent<GUIItemInfo>();
                return GetItem(item.Type, item.ID);
            }
            return null;
        }

        /// <summary>
        /// Looks up the level-cap row keyed by the item's evolution grade as an int, and reports
        /// true once the item's level reaches or exceeds MaxLevel. For example, MaxLevel 40 with
        /// level 40 gives true.
        /// </summary>
        public bool IsMaxLevel(long id)
        {
            Game.User.DraderexItem item = m_inventory.GetItem(Share.E_Type.DRADEREX, id) as Game.User.DraderexItem;
            Game.Table.UnitLevelLimit level = Game.Table.Manager.Get<Game.Table.UnitLevelLimit>(item.Data.EvGrade.ToInt());

            if (level.MaxLevel <= item.Level)
                return true;

            return false;

        }
        /// <summary>
        /// True if any entry of the given type has the given Index().
        /// </summary>
        public bool ItemCheck(Share.E_Type type, int index)
        {
            foreach (System.Collections.Generic.KeyValuePair<KeyValuePair<Share.E_Type, long>, IItem> iter in m_inventory.ItemList)
            {
                if (type != iter.Value.Type)
                    continue;

                if (iter.Value.Index() == index)
                    return true;

            }
            return false;
        }
        /// <summary>
        /// Adds each MATERIAL entry whose Index() matches, keyed by item ID with the index as the
        /// value. IDs already in the caller's dictionary are skipped, so repeated calls for further
        /// indices only add new keys.
        /// </summary>
        public void GetMaterialList(int index, ref Dictionary<long, int> materialList)
        {
            
            foreach (System.Collections.Generic.KeyValuePair<KeyValuePair<Share.E_Type, long>, IItem> iter in m_inventory.ItemList)
            {
                if (Share.E_Type.MATERIAL != iter.Key.Key)
                    continue;

                if (iter.Value.Index() != index)
                    continue;

                if (materialList.ContainsKey(iter.Key.Value))
                    continue;

                materialList.Add(iter.Key.Value, iter.Value.Index());
            }
        }

        /// <summary>
        /// Only the UI's decomposition selection changes; the item stays in the data inventory.
        /// </summary>
        public void RemoveSelectedDecompItem(Share.E_Type type, long id)
        {
            Game.User.IItem item = GetItem(type, id);

            m_uiInventory.RemoveSelectedDecompItem(item);            
        }

        /// <summary>
        /// The item is fetched before m_inventory.RemoveItem runs, so the UI receives the object
        /// while the data inventory still holds it. The UI entry is removed before the data entry.
        /// </summary>
        public void RemoveItem(Share.E_Type type, long id)
        {
            Game.User.IItem item = GetItem(type, id);

            m_uiInventory.RemoveSelectedItem(item);

            m_inventory.RemoveItem(type, id);
        }

        public void UpdateCollectionCount()
        {
            m_uiInventory.SetCollectionCount(GetDraderexItemCount(), m_inventory.UserSlotCount);
        }

        /// <summary>
        /// Refreshes the slot counter, then reads from the UI the count and total price of slots
        /// marked for sale and shows them.
        /// </summary>
        public void UpdateSellSelectedCount()
        {
            m_uiInventory.SetCollectionCount(GetDraderexItemCount(), m_inventory.UserSlotCount);

            int count = m_uiInventory.GetSelectedSellCount();
            int money = m_uiInventory.GetSelectedSellMoney();

            m_uiInventory.SetSellStateLabel(count, money);
        }

        /// <summary>
        /// Follows the same pattern as the sell counter but shows only the number of slots marked
        /// for decomposition.
        /// </summary>
        public void UpdateDecompSelectedCount()
        {
            m_uiInventory.SetCollectionCount(GetDraderexItemCount(), m_inventory.UserSlotCount);

            int count = m_uiInventory.GetSelectedDecompCount();

            m_uiInventory.SetDecompStateLabel(count);
        }

        /// <summary>
        /// Chooses the refresh from the team setting's current use type. Common mode uses the
        /// decomposition view when the content type is DECOMP and the current tab otherwise, and
        /// infinity mode always shows the DRADEREX tab; any other use type refreshes nothing.
        /// </summary>
        public void InventoryUpdate()
        {
                TeamSetting logicTeamSetting = IManager<LogicManager>.Instance.Get<TeamSetting>();
                eTeamUseType curUseType = logicTeamSetting.GetCurTeamUseType();

                if (curUseType == eTeamUseType.TS_COMMON)
                {
                    if (m_contenstType == E_ContentsType.DECOMP)
                        DeCompInventoryUpdate();
                    else
                        InventoryUpdate_Common(CurrentTabType);
                }
                else if (curUseType == eTeamUseType.TS_INFINITY)
                {
                    InventoryUpdate_Infinity(Share.Const_Inventory.E_Type.DRADEREX);
                }        
        }

        /// <summary>
        /// Refresh for the decomposition view. It keeps CurrentTabType as it is and clears the
        /// selection before rebuilding.
        /// </summary>
        public void DeCompInventoryUpdate()
        {
            m_selectSlotID = -1;

            RepositionScrollView();

            System.Collections.Generic.List<IItem> sortList = InventorySort(Inventory.mSortTypeAttr, Inventory.mSortPropertyType, Inventory.mDraderexSortType, GetTypeItem(CurrentTabType));

            // The return value only reports whether anything moved; the list has already been
            // reordered in place.
            if (CheckSortItemList(sortList))
            {
            }

            UpdateCollectionCount();

            m_uiInventory.UIUpdate_Decomp(sortList);

            UpdateDecompSelectedCount();
            m_uiInventory.SetNoItemListText();
        }

        /// <summary>
        /// Reorders the list in place so items whose ID the user's team cannot find move to the
        /// end, keeping relative order in both groups. For example, [A, B, C] with only B in the
        /// team becomes [B, A, C] and returns true; it returns false when every item is found.
        /// </summary>
        private bool CheckSortItemList(System.Collections.Generic.List<IItem> list)
        {
            bool isChange = false;
            Game.User.Team m_userTeam = IManager<UserManager>.Instance.Get<Game.User.Team>();


            System.Collections.Generic.List<IItem> deleteList = new System.Collections.Generic.List<IItem>();

            for (int i = 0; i < list.Count; i++)
            {
                if (m_userTeam.FindDraderexByUID(list[i].ID) == null)
                {
                    deleteList.Add(list[i]);
                }
            }

            for (int i = 0; i < deleteList.Count; i++)
            {
                list.Remove(deleteList[i]);
                isChange = true;
            }

            for (int i = 0; i < deleteList.Count; i++)
            {
                list.Add(deleteList[i]);
                isChange = true;
            }

            System.Collections.Generic.List<IItem> deleteList2 = new System.Collections.Generic.List<IItem>(deleteList);

            foreach (IItem item in deleteList2)
            {
                deleteList.Remove(item);
            }

            deleteList.Clear();

            return isChange;
        }

        /// <summary>
        /// Refresh for the sell view. It switches to the given tab but, unlike the other refreshes,
        /// keeps m_selectSlotID.
        /// </summary>
        public void InventoryUpdate_SelectedSell(Share.Const_Inventory.E_Type type)
        {
            RepositionScrollView();

            CurrentTabType = type;

            System.Collections.Generic.List<Game.User.IItem> sortList = InventorySort(Inventory.mSortTypeAttr, Inventory.mSortPropertyType, Inventory.mDraderexSortType, GetTypeItem(CurrentTabType));

            if (CheckSortItemList(sortList))
            {
            }

            m_uiInventory.UIUpdate_SellSelected(sortList);

            UpdateSellSelectedCount();
            m_uiInventory.SetNoItemListText();
        }

        /// <summary>
        /// Refresh for infinity team mode. It returns the first item after sorting and reordering,
        /// or null when the tab has none.
        /// </summary>
        private Game.User.IItem InventoryUpdate_Infinity(Share.Const_Inventory.E_Type type)
        {
            m_selectSlotID = -1;

            CurrentTabType = type;

            RepositionScrollView();

            System.Collections.Generic.List<IItem> sortList = InventorySort(Inventory.mSortTypeAttr, Inventory.mSortPropertyType, Inventory.mDraderexSortType, GetTypeItem(CurrentTabType));

            if (CheckSortItemList(sortList))
            {
            }

            UpdateCollectionCount();

            m_uiInventory.UIUpdate_Infinity(sortList);
            m_uiInventory.SetNoItemListText();

            if (0 >= sortList.Count)
                return null;

            return sortList.First();
        }

        /// <summary>
        /// Refresh for common team mode. The team-position content type gets the team-setup list,
        /// and every other content type gets the standard list.
        /// </summary>
        private void InventoryUpdate_Common(Share.Const_Inventory.E_Type type)
        {
            m_selectSlotID = -1;

            CurrentTabType = type;

            RepositionScrollView();
            eTeamUseType curUseType = eTeamUseType.TS_COMMON;

            System.Collections.Generic.List<Game.User.IItem> sortList = InventorySort(Inventory.mSortTypeAttr, Inventory.mSortPropertyType, Inventory.mDraderexSortType, GetTypeItem(CurrentTabType));

            if (CheckSortItemList(sortList))
            {
            }

            UpdateCollectionCount();

            if (m_contenstType == E_ContentsType.DIGICHANGEPOS)
            {
                m_uiInventory.TeamSetAbleUIUpdate(sortList);
            }
            else
            {
                m_uiInventory.UIUpdate(sortList);
            }

            m_uiInventory.SetNoItemListText();
        }

        public void InventoryUpdate(eTeamUseType UseType)
        {
            InventoryUpdate(UseType, CurrentTabType);
        }

        /// <summary>
        /// Uses the same routing as the parameterless InventoryUpdate but with an explicit use type
        /// and tab, and the tab is also passed to the infinity refresh. The DECOMP path ignores the
        /// given tab and keeps CurrentTabType.
        /// </summary>
        public void InventoryUpdate(eTeamUseType UseType, Share.Const_Inventory.E_Type type)
        {
            Game.User.IItem item = null;

            if (UseType == eTeamUseType.TS_COMMON)
            {
                if (m_contenstType == E_ContentsType.DECOMP)
                    DeCompInventoryUpdate();
                else
                    InventoryUpdate_Common(type);
            }
            else if (UseType == eTeamUseType.TS_INFINITY)
            {
                InventoryUpdate_Infinity(type);
            }
        }

        private void RepositionScrollView()
        {
            m_uiInventory.RepositionScrollView();
        }

        /// <summary>
        /// Replaces the stored entry under the item's own type and ID with the given item.
        /// </summary>
        public void UpdateEvolutionDraderex(Game.User.DraderexItem item)
        {
            m_inventory.UpdateDraderex(item.Type, item.ID, item);
        }

        /// <summary>
        /// Maps a tab to its item list: DRADEREX entries or the egg-room items. Other tabs give
        /// null.
        /// </summary>
        private System.Collections.Generic.List<IItem> GetTypeItem(Const_Inventory.E_Type type)
        {
            switch (type)
            {
                case Share.Const_Inventory.E_Type.DRADEREX:
                    return GetDraderexItem();
                case Share.Const_Inventory.E_Type.ITEM:
                    return GetEtcItem();

                default:
                    break;
            }
            return null;
        }

        /// <summary>
        /// Collects all DRADEREX entries in the dictionary's enumeration order; sorting happens
        /// later in InventorySort.
        /// </summary>
        private System.Collections.Generic.List<IItem> GetDraderexItem()
        {
            System.Collections.Generic.List<Game.User.IItem> result = new System.Collections.Generic.List<Game.User.IItem>();

            TeamSetting logicTeamSetting = IManager<LogicManager>.Instance.Get<TeamSetting>();
            System.Collections.Generic.Dictionary<long, Game.User.DraderexItem> readyDraderex = logicTeamSetting.GetReadyDraderexList();

            foreach (System.Collections.Generic.KeyValuePair<KeyValuePair<Share.E_Type, long>, IItem> item in m_inventory.ItemList)
            {
                if (item.Value.Type != Share.E_Type.DRADEREX)
                    continue;

                result.Add(item.Value);
            }
            return result;
        }

        private System.Collections.Generic.List<IItem> GetItems(Share.E_Type type)
        {
            System.Collections.Generic.List<Game.User.IItem> result = new System.Collections.Generic.List<Game.User.IItem>();

            foreach (System.Collections.Generic.KeyValuePair<KeyValuePair<Share.E_Type, long>, IItem> item in m_inventory.ItemList)
            {
                if (type != Share.E_Type.MATERIAL)
                    continue;

                result.Add(item.Value);
            }
            return result;
        }

        /// <summary>
        /// The two egg-room item types make up the ITEM tab, matching the types the private
        /// GetItem(long) tries.
        /// </summary>
        private System.Collections.Generic.List<IItem> GetEtcItem()
        {
            System.Collections.Generic.List<Game.User.IItem> result = new System.Collections.Generic.List<Game.User.IItem>();

            foreach (System.Collections.Generic.KeyValuePair<KeyValuePair<Share.E_Type, long>, IItem> item in m_inventory.ItemList)
            {
                if (item.Value.Type == Share.E_Type.EGGROOM_OVERPERCENT || item.Value.Type == Share.E_Type.EGGROOM_TIME)
                {
                    result.Add(item.Value);
                }
            }
            return result;
        }

        private System.Collections.Generic.List<IItem> GetMaterial()
        {
            System.Collections.Generic.List<Game.User.IItem> result = new System.Collections.Generic.List<Game.User.IItem>();

            foreach (System.Collections.Generic.KeyValuePair<KeyValuePair<Share.E_Type, long>, IItem> item in m_inventory.ItemList)
            {
                if (item.Value.Type != Share.E_Type.EGGROOM_TIME && item.Value.Type != Share.E_Type.EGGROOM_OVERPERCENT)
                    continue;

                result.Add(item.Value);
            }
            return result;
        }

        /// <summary>
        /// Collects every DRADEREX entry, using the same filter as GetDraderexItem.
        /// </summary>
        private System.Collections.Generic.List<IItem> GetEvolutionDraderex()
        {
            System.Collections.Generic.List<Game.User.IItem> result = new System.Collections.Generic.List<Game.User.IItem>();

            foreach (System.Collections.Generic.KeyValuePair<KeyValuePair<Share.E_Type, long>, IItem> item in m_inventory.ItemList)
            {
                if (item.Value.Type != Share.E_Type.DRADEREX)
                    continue;

                result.Add(item.Value);
            }

            return result;
        }

        /// <summary>
        /// Dispatches on the sort type to the matching ItemSort method, passing the DRADEREX sort
        /// mode and the property filter along. An unknown sort type returns the list unchanged.
        /// </summary>
        private System.Collections.Generic.List<IItem> InventorySort(e_InvenSortType type, e_InvenPropertyType property, e_DraderexSortType DraderexSortType, System.Collections.Generic.List<IItem> itemList)
        {
            switch (type)
            {
                case e_InvenSortType.IS_GRADE:
                    return ItemSort.Grade(itemList, DraderexSortType, property); // 등급
                case e_InvenSortType.IS_LV:
                    return ItemSort.Level(itemList, DraderexSortType, property); // 레벨
                case e_InvenSortType.IS_ATK:
                    return ItemSort.Attack(itemList, DraderexSortType, property); // 공격력
                case e_InvenSortType.IS_DEF:
                    return ItemSort.Defense(itemList, DraderexSortType, property); // 방어력
                case e_InvenSortType.IS_HP:
                    return ItemSort.Hp(itemList, DraderexSortType, property); // 체력
                case e_InvenSortType.IS_CRI:
                    return ItemSort.Critical(itemList, DraderexSortType, property); // 크리율
                case e_InvenSortType.IS_ENCHANT:
                    return ItemSort.Strenthen(itemList, DraderexSortType, property); // 강화횟수
                case e_InvenSortType.IS_TIME:
                    return ItemSort.Time(itemList, DraderexSortType, property); // 획득시간
                default:
                    break;
            }
            return itemList;
        }
        /// <summary>
        /// Fills the data, team and UI references. If the UI element is absent it stops before
        /// initialising and leaves m_uiInventory null, a case that SettingProcedure and
        /// ResetDefaultShow check for; otherwise the window is initialised, moved to the world
        /// origin and hidden.
        /// </summary>
        public override void OnBegin()
        {
            m_inventory = IManager<UserManager>.Instance.GetInventory();
            m_uiInventory = this.GetGUIElement<GUIInventory>(-1, string.Empty);

            m_team = IManager<UserManager>.Instance.GetTeam();

            if (m_uiInventory == null)
            {
                return;
            }

            m_uiInventory.InitData();
            m_uiInventory.transform.position = Vector3.zero;
            m_uiInventory.Hide();
        }
        public override void OnUpdate()
        {

        }
        public override void OnEnd()
        {

        }

        /// <summary>
        /// Forwards the tab index to the UI's button view.
        /// </summary>
        public void ShowBtnView(int nTabIndex)
        {
            m_uiInventory.ShowBtnView(nTabIndex);
        }
    }
}

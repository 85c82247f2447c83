/*
 * Drives the lobby inventory screen: a recycled scroll list of owned unit items, plus an emblem
 * list view and an emblem exchange view. Each UIUpdate method filters the caller's item list into
 * m_invenitemList, sets m_teamuseType and calls InitDataInfinite; the base scroll view then calls
 * InitObject for each visible position to fill one of the slots built by InitCreate. Slot click
 * callbacks, wired in InitCreate, feed the sell and decomposition selection lists, which the
 * count, money and ID getters read back. Emblem entries come from UIPool between OnBegin and
 * OnEnd. The exchange handlers, the plus and minus steps and OnExchageEmblemProcess share the
 * selected material type, the selected target type and the material count before the request is
 * sent.
 */
namespace Game.Lobby
{
    using fastJSON;
    using Game;
    using Game.GUI;
    using Game.Network;
    using Game.Table;
    using Game.User;
    using TORROVEL;
    using Share;
    using Share.Packet;
    using Share.Packet.CtoS;
    using Share.Packet.StoC;
    using Share.Tool;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using Team = Game.User.Team;

    /// <summary>
    /// 인벤토리 GUI
    /// </summary>
    public class GUIInventory : InfiniteScrollViewMono<GUIItemInfo>
    {
        // 최대 인벤 생성 갯수
        private const int MAX_INVEN_CREAT_COUNT = 16;

        /// <summary>
        /// Cloned MAX_INVEN_CREAT_COUNT times by InitCreate. The prefab must carry a GUIItemInfo
        /// component, because InitCreate uses the GetComponent result without a null check.
        /// </summary>
        public GameObject EXT_ItemPrefab;

        /// <summary>
        /// Toggled all at once by ShowInventoryButton and HideInventoryButton, which Show and Hide
        /// call.
        /// </summary>
        public GameObject[] EXT_InventoryButton;

        public UIGrid EXT_parentGrid;
        public UIScrollView EXT_scrollView;

        /// <summary>
        /// SetCollectionCount writes the same "[count/capacity]" text to all five labels, so every
        /// button group shows the same figure.
        /// </summary>
        public UILabel EXT_ColletionCount;
        public UILabel EXT_InfinityColletionCount;
        public UILabel EXT_SellColletionCount;
        public UILabel EXT_DecompColletionCount;
        public UILabel EXT_ChagePosColletionCount;

        /// <summary>
        /// SetNoItemListText shows this when the current filtered list is empty.
        /// </summary>
        public UILabel EXT_NoItemListText;

        /// <summary>
        /// Written by two methods with different formats: SetSellStateLabel uses digit grouping and
        /// SetMultiSellMoney uses a plain number.
        /// </summary>
        public UILabel EXT_MultiSellMoney;
        public UILabel EXT_MultiSellSelectCount;

        /// <summary>
        /// Filled by SetDecompStateLabel with the number of items chosen for decomposition.
        /// </summary>
        public UILabel EXT_DecompSelectLabel;

        /// <summary>
        /// Shown or hidden only through SetChangeBtnShowState.
        /// </summary>
        public UIButton EXT_ChangeLeader;

        /// <summary>
        /// Keyed 0 to MAX_INVEN_CREAT_COUNT - 1 in creation order by InitCreate. GetGUIItemInfo
        /// scans it by item ID, and OffAllSelectItem and OnDestroy walk every entry.
        /// </summary>
        private Dictionary<int, GUIItemInfo> m_slotList = new Dictionary<int, GUIItemInfo>();
        private Dictionary<long, GUIItemInfo> m_iteminfoList = new Dictionary<long, GUIItemInfo>();

        /// <summary>
        /// ShowToggleDigiviceBtn hides all seven of these groups, then shows the one that matches
        /// its eDigiviceBtnType argument.
        /// </summary>
        public GameObject EXT_DefaulBtnGroup;    //GUIDigiviceDefault_Basic;
        public GameObject EXT_DeCompBtnGroup;    //GUIDigiviceDefault_DeComp;
        public GameObject EXT_EmblemListBtnGroup;    //GUIDigiviceDefault_EmblemList;
        public GameObject EXT_EmblemExchageBtnGroup;    //GUIDigiviceDefault_EmblemExchange;

        public GameObject EXT_InfinityBtnsGroup; //GUIInfinity_Default;
        public GameObject EXT_DigiSellBtnsGroup;//GUIDigiviceSell;
        public GameObject EXT_DigiChangePosBtnsGroup;   //GUIDigiviceChangePos;

        /// <summary>
        /// Each value selects exactly one of the seven button groups in ShowToggleDigiviceBtn.
        /// </summary>
        public enum eDigiviceBtnType
        {
            DEFAULT,
            DECOMP,
            EMBLEM_LIST,
            EMBLEM_EXCHAGE,

            INFINITY,
            DIGI_SELL,
            DIGI_CHANGEPOS,
        }

        public string EXT_Common_Btn_Default = string.Empty;
        public string EXT_Common_Btn_Focused = string.Empty;

        /// <summary>
        /// The current tab. ShowBtnView sets it from a 1-based tab index, and ShowInventoryButton
        /// restores it from saved data. The list filters compare it as an int against
        /// Unit.TabIndex, so tab numbers and table TabIndex values must use the same numbering.
        /// </summary>
        public E_Btn_State BtnState = E_Btn_State.BTN_STATE_DRADEREX;

        /// <summary>
        /// Called by HandlingSelected with the clicked object. While it is null, HandlingSelected
        /// does nothing.
        /// </summary>
        private Action<GameObject> m_procedure;

        /// <summary>
        /// 디지몬 설정에서 어떤 인벤토리 창을 열었는지에 대한 플래그
        /// </summary>
        private eTeamUseType m_teamuseType;

        #region Emblem Item List

        /// <summary>
        /// Grid and scroll view for the owned-emblem list, filled by UpdateEmblemItem.
        /// </summary>
        public UIGrid EXT_EmblemListParentGrid;
        public UIScrollView EXT_EmblemListScrollView;

        /// <summary>
        /// Material side of the exchange view. It is filled only with emblems the user holds a
        /// nonzero count of.
        /// </summary>
        public UIGrid EXT_ExchageEmblemMaterialParentGrid;
        public UIScrollView EXT_ExchageEmblemMaterialScrollView;

        /// <summary>
        /// Target side of the exchange view. It is filled with every row of the Emblem table.
        /// </summary>
        public UIGrid EXT_ExchageEmblemTargetParentGrid;
        public UIScrollView EXT_ExchageEmblemScrollView;

        /// <summary>
        /// Registered with UIPool in OnBegin under three separate pool IDs. Requests and returns
        /// must use the ID that matches the prefab.
        /// </summary>
        public GameObject EXT_EmblemItemPrefab;
        public GameObject EXT_EmblemMaterialItemPrefab;
        public GameObject EXT_EmblemTargetItemPrefab;

        /// <summary>
        /// Icons of the currently chosen target and material. UpdateEmblemExchageItem clears them
        /// to null.
        /// </summary>
        public UI2DSprite EXT_HUD_EmblemTargetItemInfo;
        public UI2DSprite EXT_HUD_EmblemMaterialItemInfo;

        /// <summary>
        /// The target label shows the material count divided by the step value, and the material
        /// label shows the material count itself.
        /// </summary>
        public UILabel EXT_HUD_EmblemTargetItemValue;
        public UILabel EXT_HUD_EmblemMaterialItemValue;

        /// <summary>
        /// Emblem type keys of the chosen material and target. Both start at 0 and are reset to 0
        /// whenever the exchange view is rebuilt. The plus and minus handlers do nothing while the
        /// target is still 0.
        /// </summary>
        private int mCurSelectEmblemMaterialIndex = 0;
        private int mCurSelectEmblemTargetIndex = 0;

        /// <summary>
        /// Paired highlighted and dimmed tab visuals, indexed by tab number minus one. ShowBtnView
        /// loops over the length of EXT_ActBtnSelect and indexes all four arrays with it, so the
        /// sell arrays need at least as many entries.
        /// </summary>
        public GameObject[] EXT_ActBtnSelect;
        public GameObject[] EXT_DisBtnSelect;

        public GameObject[] EXT_SellActBtnSelect;
        public GameObject[] EXT_SellDisBtnSelect;

        /// <summary>
        /// Visible only while BtnState is BTN_STATE_DRADEREX, as set in ShowBtnView.
        /// </summary>
        public GameObject EXT_DefaulChangePosBtn;

        /// <summary>
        /// The filtered list behind the scroll view. It is null until the first UIUpdate-style call
        /// assigns it. InitDataInfinite, InitObject and SetNoItemListText all read it.
        /// </summary>
        private List<Game.User.IItem> m_invenitemList = null;

        /// <summary>
        /// Pooled objects currently placed in the emblem grids. The ReturnAll methods hand them
        /// back to UIPool and empty these lists, so each rebuild starts from nothing.
        /// </summary>
        private List<GameObject> m_HasEmblemItemList = new List<GameObject>();

        private List<GameObject> m_EmblemTargetIItemList = new List<GameObject>();

        private List<GameObject> m_EmblemMaterialItemList = new List<GameObject>();

        public int CurSelectEmblemMaterialIndex
        {
            get { return this.mCurSelectEmblemMaterialIndex; }
        }

        public int CurSelectEmblemTargetIndex
        {
            get { return this.mCurSelectEmblemTargetIndex; }
        }

        /// <summary>
        /// Chooses which scroll view ShowToggleDigiviceScrollView leaves visible.
        /// </summary>
        public enum eDigiviceScrollViewType
        {
            DEFAULT,
            EMBLEM_LIST,
            EMBLEM_EXCHAGE,
        }

        #endregion Emblem Item List

        /// <summary>
        /// Items picked for sale and for decomposition, in the order they were picked. The click
        /// handlers keep each item at most once. ShowToggleDigiviceBtn and OffAllSelectItem empty
        /// both lists, and InitObject reads them to restore selection marks on recycled slots.
        /// </summary>
        private List<IItem> m_selldraderexList = new List<IItem>();
        private List<IItem> m_decompdraderexLise = new List<IItem>();

        /// <summary>
        /// Exposes the live slot dictionary, not a copy.
        /// </summary>
        public Dictionary<int, GUIItemInfo> SlotList
        {
            get { return this.m_slotList; }
        }

        /// <summary>
        /// Lets the owner swap the click handler that HandlingSelected forwards to.
        /// </summary>
        public Action<GameObject> SelectProcedure
        {
            get { return this.m_procedure; }
            set { this.m_procedure = value; }
        }

        /// <summary>
        /// Both handlers take no arguments. Each one fetches the last response for its route from
        /// Http after the event fires.
        /// </summary>
        private void Start()
        {
            this.AddPacketReceiveEvent<Share.Packet.StoC.InvenDraderexLock>("/Inven/DraderexLock", this.OnInvenDraderexLock);
            this.AddPacketReceiveEvent<Share.Packet.StoC.InvenEggLock>("/Inven/EggLock", this.OnInvenEggLock);
        }

        /// <summary>
        /// A null packet or a nonzero ErrorCode returns early, so a failed lock request leaves the
        /// slot display unchanged.
        /// </summary>
        private void OnInvenDraderexLock()
        {
            Share.Packet.StoC.InvenDraderexLock packet = Http.Instance.GetReceivePakcet<Share.Packet.StoC.InvenDraderexLock>("/Inven/DraderexLock");
            if (packet == null || packet.ErrorCode != 0)
            {
                return;
            }

            this.SetLockState(packet.DraderexID, packet.IsLock);
        }

        /// <summary>
        /// Same flow as the unit lock handler, keyed by the egg ID in the response.
        /// </summary>
        private void OnInvenEggLock()
        {
            Share.Packet.StoC.InvenEggLock packet = Http.Instance.GetReceivePakcet<Share.Packet.StoC.InvenEggLock>("/Inven/EggLock");
            if (packet == null || packet.ErrorCode != 0)
            {
                return;
            }

            this.SetLockState(packet.EggID, packet.IsLock);
        }

        /// <summary>
        /// Only a slot that currently shows this ID is updated. If no slot matches, nothing changes
        /// here, and InitObject reads the item's own LockState when the item is shown later.
        /// </summary>
        private void SetLockState(long id, bool islock)
        {
            GUIItemInfo itemInfo = this.GetGUIItemInfo(id);
            if (itemInfo == null)
            {
                return;
            }

            E_DraderexState state = islock ? E_DraderexState.LOCK : E_DraderexState.UNLOCK;
            itemInfo.SetLockState(state);
        }

        /// <summary>
        /// Linear scan over the slots that returns the first slot whose ID matches, or null.
        /// Because slots are recycled, only items currently bound to a slot can be found.
        /// </summary>
        public GUIItemInfo GetGUIItemInfo(long id)
        {
            foreach (GUIItemInfo itemInfo in this.SlotList.Values)
            {
                if (itemInfo.ID == id)
                {
                    return itemInfo;
                }
            }

            return null;
        }

        private void Awake()
        {
        }

        /// <summary>
        /// Builds the fixed pool of slot objects under EXT_parentGrid. The local scale and position
        /// are reset after parenting so each clone takes the grid's space, and the layer is copied
        /// from the grid. Dictionary.Add throws on a key that is already present, so this must run
        /// only once.
        /// </summary>
        private void InitCreate()
        {
            for (int i = 0; i < MAX_INVEN_CREAT_COUNT; i++)
            {
                GameObject slot = UnityEngine.Object.Instantiate(this.EXT_ItemPrefab) as GameObject;
                GameUtil.CheckTutorialScrollDrag(slot);
                slot.transform.parent = this.EXT_parentGrid.transform;
                slot.transform.localScale = Vector3.one;
                slot.transform.localPosition = Vector3.zero;

                GameUtil.SetGameObjectLayer(slot, this.EXT_parentGrid.gameObject.layer);

                GUIItemInfo itemInfo = slot.GetComponent<GUIItemInfo>();

                // Every slot reports its sell and decomposition toggles back into this component's
                // selection lists.
                itemInfo.OnClickSellSelectFunc = OnClickSellSelect;
                itemInfo.OnClickDecompSelectFunc = OnClickDecompSelect;

                GameUtil.CheckTutorialScrollDrag(slot);

                this.m_slotList.Add(i, itemInfo);
            }
        }

        /// <summary>
        /// 처음 한번만 UI구성을 위한 오브젝트들을 생성한다
        /// </summary>
        public void InitData()
        {
            // The base infinite-scroll setup runs first. InitCreate then parents the slots to the
            // grid before SetChild is called on the scroll view.
            AwakeInfinite();

            this.InitCreate();
            var scrollView = base.ScrollView;
            scrollView.SetChild();

        }

        public override void Show()
        {
            // ShowInventoryButton also reapplies the saved tab, so showing the screen can change
            // BtnState.
            this.gameObject.SetActive(true);
            ShowInventoryButton();
        }

        /// <summary>
        /// GUIDigiviceDefult에서 Sell 버튼 상시 오픈 플래그
        /// </summary>
        /// <param name="bFlag">Set open change button flag</param>
        public void SetChangeBtnShowState(bool bFlag)
        {
            // Only toggles the object. The label and its click handling are configured elsewhere.
            this.EXT_ChangeLeader.gameObject.SetActive(bFlag);
        }

        public override void Hide()
        {
            // Hides the screen and its inventory buttons. The selection lists and BtnState are
            // left as they are.
            this.gameObject.SetActive(false);

            HideInventoryButton();
        }

        public void ShowBtnView(int tabIndex)
        {
            // Tabs are 1-based: tabIndex k highlights element k-1 in both the normal and the sell
            // tab sets and dims the rest. For example, tabIndex 2 with three tabs activates
            // element 1 and dims elements 0 and 2. An index of 0 or one past the end dims every
            // tab but is still stored in BtnState.
            for (int i = 0; i < EXT_ActBtnSelect.Length; i++)
            {
                if (tabIndex == (i + 1))
                {
                    EXT_ActBtnSelect[i].SetActive(true);
                    EXT_DisBtnSelect[i].SetActive(false);

                    EXT_SellActBtnSelect[i].SetActive(true);
                    EXT_SellDisBtnSelect[i].SetActive(false);
                }
                else
                {
                    EXT_ActBtnSelect[i].SetActive(false);
                    EXT_DisBtnSelect[i].SetActive(true);

                    EXT_SellActBtnSelect[i].SetActive(false);
                    EXT_SellDisBtnSelect[i].SetActive(true);
                }
            }//end for

            BtnState = (E_Btn_State)tabIndex;

            // Searches only the direct children of the default button group by exact name. If the
            // child is not found, the decomposition button toggle is skipped.
            GameObject decompBtnGroup = GetChildObj(EXT_DefaulBtnGroup, "1121_DecompBtn");

            if (null != decompBtnGroup)
            {
                if (BtnState != E_Btn_State.BTN_STATE_DRADEREX)
                    decompBtnGroup.SetActive(false);
                else
                    decompBtnGroup.SetActive(true);
            }

            // The position-change button follows the same rule as the decomposition button:
            // visible only on the BTN_STATE_DRADEREX tab.
            if (BtnState == E_Btn_State.BTN_STATE_DRADEREX)
                EXT_DefaulChangePosBtn.gameObject.SetActive(true);
            else
                EXT_DefaulChangePosBtn.gameObject.SetActive(false);

        }//end func

        /// <summary>
        /// Checks only direct children, not deeper levels, and returns the first child whose name
        /// matches, or null.
        /// </summary>
        private GameObject GetChildObj(GameObject source, string strName)
        {
            GameObject findWidget = null;
            for (int i = 0; i < source.transform.childCount; i++)
            {
                Transform tr = source.transform.GetChild(i);
                if (tr.name == strName)
                {
                    findWidget = tr.gameObject;
                    break;
                }
            }
            return findWidget;
        }

        public void ShowInventoryButton()
        {
            for (int i = 0; i < EXT_InventoryButton.Length; i++)
            {
                EXT_InventoryButton[i].SetActive(true);
            }

            // The "DGViceSortBtn" value defaults to 0 when nothing has been saved, and 0 keeps the
            // current BtnState. Any positive value is cast directly to a tab state.
            int findValue = SaveData.Instance.GetInt("DGViceSortBtn", 0);

            if (findValue > 0)
                BtnState = (E_Btn_State)findValue;

            // Reapplies the tab visuals and button visibility for the state chosen above.
            ShowBtnView((int)BtnState);
        }

        public void HideInventoryButton()
        {
            // Hides the buttons only. BtnState is kept, so the next Show restores the same tab
            // unless saved data overrides it.
            for (int i = 0; i < EXT_InventoryButton.Length; i++)
            {
                EXT_InventoryButton[i].SetActive(false);
            }
        }

        /// <summary>
        /// 스크롤바를 첫번째 라인으로 위치를 이동시킵니다.
        /// </summary>
        public void RepositionScrollView()
        {
            // Shifts the view by the negative of its current local y, so its local y returns to 0
            // and x stays the same. For example, a local y of 240 gives MoveRelative(0, -240).
            Vector3 position = new Vector3(0f, (-1f * this.EXT_scrollView.transform.localPosition.y));

            this.EXT_scrollView.MoveRelative(position);
        }

        private void OnDestroy()
        {
            // Destroys only the slot objects. The emblem pool objects are released through UIPool
            // in OnEnd.
            foreach (int key in this.m_slotList.Keys)
            {
                GameObject obj = this.m_slotList[key].gameObject;
                Destroy(obj);
            }
            this.m_slotList.Clear();
        }

        /// <summary>
        /// 갯수에 따른 선택정보 갱신
        /// </summary>
        /// <param name="SelectCount"></param>
        public void SetDecompStateLabel(int SelectCount)
        {
            // The "/10" is fixed text; this method does not limit the count. For example, 3 gives
            // "[3/10]".
            this.EXT_DecompSelectLabel.text = string.Format("[{0}/10]", SelectCount);
        }

        /// <summary>
        /// 해당 인덱스를 가진 디지몬을 선택된 분해목록에서 삭제한다.
        /// </summary>
        /// <param name="Index"></param>
        public void RemoveSelectedDecompItem(IItem item)
        {
            // Removes one occurrence. Because OnClickDecompSelect keeps each item at most once,
            // this clears the item from the selection entirely.
            if (this.m_decompdraderexLise.Contains(item))
            {
                this.m_decompdraderexLise.Remove(item);
            }
        }

        /// <summary>
        /// 해당 인덱스를 가진 디지몬을 선택된 판매목록에서 삭제한다.
        /// </summary>
        /// <param name="Index"></param>
        public void RemoveSelectedItem(IItem item)
        {
            // Same as RemoveSelectedDecompItem, but for the sale list.
            if (this.m_selldraderexList.Contains(item))
            {
                this.m_selldraderexList.Remove(item);
            }
        }

        /// <summary>
        /// 갯수, 돈 멀티판매 선택정보 갱신
        /// </summary>
        /// <param name="SellCount"></param>
        /// <param name="Money"></param>
        public void SetSellStateLabel(int SellCount, int Money)
        {
            // The custom format "##,##" groups digits with the current culture's separator, and
            // zero produces an empty string. For example, 12500 gives "12,500" and 0 gives "".
            this.EXT_MultiSellMoney.text = string.Format("{0:##,##}", Money);
            this.EXT_MultiSellSelectCount.text = string.Format("[{0}/10]", SellCount);
        }

        public void SetCollectionCount(int itemCount, int invenCount)
        {
            // For example, 37 items in a 100-slot inventory gives "[37/100]", which is then copied
            // to the other four labels.
            EXT_ColletionCount.text = "[" + itemCount + "/" + invenCount + "]";
            EXT_InfinityColletionCount.text = EXT_ColletionCount.text;
            EXT_SellColletionCount.text = EXT_ColletionCount.text;
            EXT_DecompColletionCount.text = EXT_ColletionCount.text;
            EXT_ChagePosColletionCount.text = EXT_ColletionCount.text;
        }

        /// <summary>
        /// 멀티판매 예상금액
        /// </summary>
        /// <param name="money"></param>
        public void SetMultiSellMoney(int money)
        {
            // Writes a plain ToString, so 12500 shows as "12500", unlike the grouped format in
            // SetSellStateLabel.
            this.EXT_MultiSellMoney.text = money.ToString(); ;
        }

        /// <summary>
        /// 디지비이스 아이템을 가지고 있는 인벤토리 리스트로 갱신
        /// </summary>
        /// <param name="itemList"></param>
        public void UIUpdate_Infinity(System.Collections.Generic.List<IItem> itemList)
        {
            // Both managers are fetched once and captured by the filter below, rather than looked
            // up again for every item.
            Game.Lobby.Inventory inven = IManager<LogicManager>.Instance.Get<Game.Lobby.Inventory>();
            Game.Lobby.TeamSetting _teamSetting = IManager<LogicManager>.Instance.Get<Game.Lobby.TeamSetting>();

            //먼저 정렬이 필요할 수 있음.
            this.m_invenitemList = itemList.FindAll(x =>
            {
                // Keeps only DraderexItem entries with a Unit row, whose EvGrade value is at least
                // 4 and whose Level has reached MaxLevel. Their TabIndex must equal
                // BTN_STATE_DRADEREX, a fixed tab rather than the current BtnState. For example,
                // an item at level 59 with MaxLevel 60 is dropped.
                Game.User.DraderexItem item = x as Game.User.DraderexItem;

                if (item == null)
                {
                    return false;
                }

                Game.Table.Unit unitItem = Game.Table.Manager.Get<Game.Table.Unit>(item.Index());

                if (unitItem == null)
                {
                    return false;
                }

                if ((int)unitItem.EvGrade < 4)
                {
                    return false;
                }

                if (item.Level < unitItem.MaxLevel)
                {
                    return false;
                }

                int tapIndex = unitItem.TabIndex;

                if (tapIndex != (int)E_Btn_State.BTN_STATE_DRADEREX)
                {
                    return false;
                }

                // In the DIGISELL procedure, items that IsTeamJoin reports are dropped as well.
                if (inven.GetProcedureType() == E_ContentsType.DIGISELL)
                {
                    if (_teamSetting.IsTeamJoin(x.ID) == true)
                        return false;
                }

                return true;
            });

            // Set before the rebuild because InitObject passes m_teamuseType to SetInfo,
            // SelectTeamIndex and SetTeamLaber for every slot.
            this.m_teamuseType = eTeamUseType.TS_INFINITY;
            this.InitDataInfinite();
        }

        protected override void InitDataInfinite()
        {
            // The new item count is set before InitData is called, so the rebuild uses the length
            // of the list just filtered.
            ScrollView.DataNum = m_invenitemList.Count;

            ScrollView.InitData();
        }

        /// <summary>
        /// Called by the base scroll view for each visible data position. It returns null when the
        /// base supplies no slot, when datapos is past the end of the list, or when the item at
        /// that position is null.
        /// </summary>
        protected override GUIItemInfo InitObject(GameObject obj, int datapos)
        {
            GUIItemInfo guiItemInfo = base.InitObject(obj, datapos);

            if (guiItemInfo == null)
            {
                return null;
            }

            List<IItem> invenitemList = this.m_invenitemList;

            if (invenitemList.Count <= datapos)
            {
                return null;
            }

            IItem item = this.m_invenitemList[datapos];
            if (item == null)
            {
                return null;
            }

            // Slots are reused for different positions. The code below only ever sets the leader
            // mark and the selection flags to true, so clearing the slot first keeps the previous
            // item's state off it.
            guiItemInfo.ClearInfo();
            guiItemInfo.SetInfo(item, m_teamuseType);

            Team team = IManager<UserManager>.Instance.GetTeam();
            Game.Lobby.TeamSetting teamSetting = IManager<LogicManager>.Instance.Get2<Game.Lobby.TeamSetting>();

            // The team index comes from the team chosen for the current use type. It is shown as
            // teamIndex + 1, so an index of 0 appears as 1.
            int teamIndex = team.GetRegistTeamIndex(item.ID, teamSetting.SelectTeamIndex(m_teamuseType));   //해당 부대설정에서 index를 가져옴.

            guiItemInfo.SetReady(team.IsRegistTeamDraderex(item.ID));
            guiItemInfo.SetLockState(item.LockState);

            guiItemInfo.SetTeamLaber(m_teamuseType, teamIndex + 1);

            // Walks every use type from TS_COMMON up to but not including TS_TEST, so this relies
            // on the enum order. The mark is set if the item leads a team of any of those types.
            for (eTeamUseType i = eTeamUseType.TS_COMMON; i < eTeamUseType.TS_TEST; ++i)
            {
                if (team.IsTeamLeader(i, item.ID))
                {
                    guiItemInfo.SetActiveLeaderMark(true);
                }
            }

            // An item on the sale list gets only SellSelect. The decomposition list is checked
            // only when the item is not on the sale list.
            if (this.m_selldraderexList.Contains(item))
            {
                guiItemInfo.SellSelect = true;
            }
            else if (this.m_decompdraderexLise.Contains(item))
            {
                guiItemInfo.DecompSelect = true;
            }
            return guiItemInfo;
        }

        /// <summary>
        /// 팀설정 UI 갱신
        /// </summary>
        /// <param name="itemList"></param>
        public void TeamSetAbleUIUpdate(System.Collections.Generic.List<IItem> itemList)
        {
            //먼저 정렬이 필요할 수 있음.
            this.m_invenitemList = itemList.FindAll(x =>
            {
                // Keeps DraderexItem entries that have a Unit row, sit on the current tab and have
                // TeamsetAble set in their Unit row.
                Game.User.DraderexItem item = x as Game.User.DraderexItem;

                if (item == null)
                {
                    return false;
                }

                Game.Table.Unit find = Game.Table.Manager.Get<Game.Table.Unit>(item.Index());

                if (find == null)
                {
                    return false;
                }

                int tapIndex = find.TabIndex;

                if (tapIndex != (int)this.BtnState)
                {
                    return false;
                }

                if (find.TeamsetAble == false)
                {
                    return false;
                }

                return true;
            });

            // The common use type makes InitObject show the team labels of the common team
            // setting.
            this.m_teamuseType = eTeamUseType.TS_COMMON;
            this.InitDataInfinite();
        }

        /// <summary>
        /// 판매 선택 상태의 디지몬 리스트 UI
        /// </summary>
        /// <param name="itemList"></param>
        public void UIUpdate_SellSelected(System.Collections.Generic.List<IItem> itemList)
        {
            // The team is fetched once and used by the filter for every item.
            Team userteam = IManager<UserManager>.Instance.GetTeam();

            //먼저 정렬이 필요할 수 있음.
            this.m_invenitemList = itemList.FindAll(x =>
            {
                // The lock and team-registration checks run on the IItem before the cast, so
                // locked or registered items are dropped before any table lookup.
                if (x.LockState == E_DraderexState.LOCK)
                {
                    return false;
                }

                if (userteam.IsRegistTeamDraderex(x.ID))
                {
                    return false;
                }

                Game.User.DraderexItem item = x as Game.User.DraderexItem;

                if (item == null)
                {
                    return false;
                }

                Game.Table.Unit find = Game.Table.Manager.Get<Game.Table.Unit>(item.Index());

                if (find == null)
                {
                    return false;
                }

                int tapIndex = find.TabIndex;

                if (tapIndex != (int)this.BtnState)
                {
                    return false;
                }

                return true;
            });

            // Same use type as the other common list views.
            this.m_teamuseType = eTeamUseType.TS_COMMON;
            this.InitDataInfinite();
        }

        /// <summary>
        /// 분해 선택 상태의 디지몬 리스트 UI
        /// </summary>
        /// <param name="itemList"></param>
        public void UIUpdate_Decomp(System.Collections.Generic.List<IItem> itemList)
        {
            Team userteam = IManager<UserManager>.Instance.GetTeam();

            //먼저 정렬이 필요할 수 있음.
            this.m_invenitemList = itemList.FindAll(x =>
            {
                // Same exclusions as the sale list, plus units whose DisassembleGroup is 0, which
                // cannot be offered for decomposition here.
                if (x.LockState == E_DraderexState.LOCK)
                {
                    return false;
                }

                if (userteam.IsRegistTeamDraderex(x.ID))
                {
                    return false;
                }

                Game.User.DraderexItem item = x as Game.User.DraderexItem;

                if (item == null)
                {
                    return false;
                }

                Game.Table.Unit find = Game.Table.Manager.Get<Game.Table.Unit>(item.Index());

                if (find == null)
                {
                    return false;
                }

                if (find.DisassembleGroup == 0)
                {
                    return false;
                }

                int tapIndex = find.TabIndex;

                if (tapIndex != (int)this.BtnState)
                {
                    return false;
                }

                return true;
            });

            this.m_teamuseType = eTeamUseType.TS_COMMON;
            this.InitDataInfinite();
        }

        /// <summary>
        /// 디지비이스 아이템을 가지고 있는 인벤토리 리스트로 갱신
        /// </summary>
        /// <param name="itemList"></param>
        public void UIUpdate(System.Collections.Generic.List<IItem> itemList)
        {
            // Both managers are fetched once and captured by the filter below.
            Game.Lobby.Inventory inven = IManager<LogicManager>.Instance.Get<Game.Lobby.Inventory>();
            Game.Lobby.TeamSetting teamSetting = IManager<LogicManager>.Instance.Get<Game.Lobby.TeamSetting>();

            //먼저 정렬이 필요할 수 있음.
            this.m_invenitemList = itemList.FindAll(x =>
            {
                // Keeps DraderexItem entries with a Unit row on the current tab.
                Game.User.DraderexItem item = x as Game.User.DraderexItem;

                if (item == null)
                {
                    return false;
                }

                Game.Table.Unit find = Game.Table.Manager.Get<Game.Table.Unit>(item.Index());

                if (find == null)
                {
                    return false;
                }

                int tapIndex = find.TabIndex;

                if (tapIndex != (int)this.BtnState)
                {
                    return false;
                }

                // Team members are hidden only in the DIGISELL and DECOMP procedures, unlike
                // UIUpdate_Infinity, which checks only DIGISELL.
                if (inven.GetProcedureType() == E_ContentsType.DIGISELL || inven.GetProcedureType() == E_ContentsType.DECOMP)
                {
                    if (teamSetting.IsTeamJoin(x.ID))
                    {
                        return false;
                    }
                }

                return true;
            });

            this.m_teamuseType = eTeamUseType.TS_COMMON;
            this.InitDataInfinite();
        }

        /// <summary>
        /// Forwards a slot click to whatever SelectProcedure holds at that moment.
        /// </summary>
        public void HandlingSelected(GameObject gameObject)
        {
            if (null == this.m_procedure)
            {
                return;
            }

            this.m_procedure(gameObject);
        }

        public void SetNoItemListText()
        {
            // Reads m_invenitemList, so it needs an earlier list update; a count of 0 shows the
            // text.
            this.EXT_NoItemListText.gameObject.SetActive(m_invenitemList.Count <= 0);
        }

        #region Emblem

        /// <summary>
        /// Each emblem scroll view is null-checked before it is hidden. The three pools are
        /// registered with setup callbacks that are empty, so pooled objects are configured only
        /// when they are placed in a grid.
        /// </summary>
        public override void OnBegin()
        {
            if (this.EXT_EmblemListScrollView != null)
            {
                this.EXT_EmblemListScrollView.gameObject.SetActive(false);
            }

            if (this.EXT_ExchageEmblemMaterialScrollView != null)
            {
                this.EXT_ExchageEmblemMaterialScrollView.gameObject.SetActive(false);
            }

            if (this.EXT_ExchageEmblemScrollView != null)
            {
                this.EXT_ExchageEmblemScrollView.gameObject.SetActive(false);
            }

            UIPool.Pooling(GameGUIIElement.POOL_EMBLEM_ITEM_ID, EXT_EmblemItemPrefab, OnEmblemItemSetting, true);
            UIPool.Pooling(GameGUIIElement.POOL_EMBLEM_ITEM_MATERIL_ID, EXT_EmblemMaterialItemPrefab, OnEmblemMaterialItemSetting, true);
            UIPool.Pooling(GameGUIIElement.POOL_EMBLEM_ITEM_TARGE_ID, EXT_EmblemTargetItemPrefab, OnEmblemTargetItemSetting, true);
        }

        private void OnEmblemItemSetting(GameObject gameObject)
        {
        }

        private void OnEmblemMaterialItemSetting(GameObject gameObject)
        {
        }

        private void OnEmblemTargetItemSetting(GameObject gameObject)
        {
        }

        public override void OnUpdate()
        {
            // Press-and-hold repeat: while mouse button 0 is held over the object named
            // "ExchangePlus" or "ExchangeMinus", time accumulates. The first step fires once the
            // timer passes 1 second. Resetting the timer to 0.9 then repeats the step about every
            // 0.1 second, roughly every 6 frames at 60 fps. Releasing the button sets the timer
            // back to 0.
            if (Input.GetMouseButton(0))
            {
                if ((UICamera.hoveredObject != null) && (UICamera.hoveredObject.name == "ExchangePlus"))
                {
                    mClickDealy += Time.deltaTime;

                    if (mClickDealy > 1f)
                    {
                        this.OnExchageEmblemValuePlus();
                        mClickDealy = 0.9f;
                    }
                }

                if ((UICamera.hoveredObject != null) && (UICamera.hoveredObject.name == "ExchangeMinus"))
                {
                    mClickDealy += Time.deltaTime;

                    if (mClickDealy > 1f)
                    {
                        this.OnExchageEmblemValueMinus();
                        mClickDealy = 0.9f;
                    }
                }
            }
            else
            {
                mClickDealy = 0;
            }
        }

        /// <summary>
        /// Static, so one timer is shared by every instance and outlives any single component.
        /// </summary>
        private static float mClickDealy = 0f;

        public override void OnEnd()
        {
            // Hands the three emblem pools back to UIPool, undoing the registrations made in
            // OnBegin.
            UIPool.Release(GameGUIIElement.POOL_EMBLEM_ITEM_ID);
            UIPool.Release(GameGUIIElement.POOL_EMBLEM_ITEM_MATERIL_ID);
            UIPool.Release(GameGUIIElement.POOL_EMBLEM_ITEM_TARGE_ID);
        }

        public void ShowToggleDigiviceBtn(eDigiviceBtnType t)
        {
            // Switching the mode drops both selection lists. Only the lists are emptied here; the
            // slot selection flags are reset by OffAllSelectItem.
            this.m_selldraderexList.Clear();
            this.m_decompdraderexLise.Clear();

            this.EXT_DefaulBtnGroup.gameObject.SetActive(false);
            this.EXT_DeCompBtnGroup.gameObject.SetActive(false);
            this.EXT_EmblemListBtnGroup.gameObject.SetActive(false);
            this.EXT_EmblemExchageBtnGroup.gameObject.SetActive(false);

            this.EXT_InfinityBtnsGroup.gameObject.SetActive(false);
            this.EXT_DigiSellBtnsGroup.gameObject.SetActive(false);
            this.EXT_DigiChangePosBtnsGroup.gameObject.SetActive(false);

            // Any value not matched below leaves every group hidden.
            switch (t)
            {
                case eDigiviceBtnType.DEFAULT:
                    this.EXT_DefaulBtnGroup.gameObject.SetActive(true);
                    break;
                case eDigiviceBtnType.DECOMP:
                    this.EXT_DeCompBtnGroup.gameObject.SetActive(true);
                    break;
                case eDigiviceBtnType.EMBLEM_LIST:
                    this.EXT_EmblemListBtnGroup.gameObject.SetActive(true);
                    break;
                case eDigiviceBtnType.EMBLEM_EXCHAGE:
                    this.EXT_EmblemExchageBtnGroup.gameObject.SetActive(true);
                    break;

                case eDigiviceBtnType.INFINITY:
                    this.EXT_InfinityBtnsGroup.gameObject.SetActive(true);
                    break;
                case eDigiviceBtnType.DIGI_SELL:
                    this.EXT_DigiSellBtnsGroup.gameObject.SetActive(true);
                    break;
                case eDigiviceBtnType.DIGI_CHANGEPOS:
                    this.EXT_DigiChangePosBtnsGroup.gameObject.SetActive(true);
                    break;
            }
        }

        /// <summary>
        /// 디벡비스 스크롤뷰 토글
        /// </summary>
        /// <param name="t"></param>
        public void ShowToggleDigiviceScrollView(eDigiviceScrollViewType t)
        {
            // These four fields are used without the null checks OnBegin applies, so each must be
            // assigned. Any value not matched below leaves all four views hidden.
            this.EXT_scrollView.gameObject.SetActive(false);
            this.EXT_EmblemListScrollView.gameObject.SetActive(false);
            this.EXT_ExchageEmblemMaterialScrollView.gameObject.SetActive(false);
            this.EXT_ExchageEmblemScrollView.gameObject.SetActive(false);

            switch (t)
            {
                case eDigiviceScrollViewType.DEFAULT:
                    this.EXT_scrollView.gameObject.SetActive(true);
                    break;
                case eDigiviceScrollViewType.EMBLEM_LIST:
                    this.EXT_EmblemListScrollView.gameObject.SetActive(true);
                    // The emblem list is rebuilt every time it is shown, so emblem counts are
                    // current.
                    UpdateEmblemItem();
                    break;

                case eDigiviceScrollViewType.EMBLEM_EXCHAGE:
                    this.EXT_ExchageEmblemMaterialScrollView.gameObject.SetActive(true);
                    this.EXT_ExchageEmblemScrollView.gameObject.SetActive(true);
                    // Rebuilding the exchange view also resets both selections and the HUD.
                    UpdateEmblemExchageItem();
                    break;
            }
        }

        private void UpdateEmblemItem()
        {
            // Returns the previous entries first, so repeated calls do not stack duplicate objects
            // in the grid.
            this.ReturnAllEmblemItems();

            Game.User.Inventory inven = IManager<UserManager>.Instance.Get<Game.User.Inventory>();

            // Each pair maps an emblem type key to the count owned. A count of 0 or a missing
            // Emblem row skips the entry.
            foreach (KeyValuePair<int, int> item in inven.m_EmblemitemList)
            {
                if (item.Value == 0)
                {
                    continue;
                }

                Game.Table.Emblem table = Game.Table.Manager.Get<Game.Table.Emblem>(item.Key);

                if (table == null)
                {
                    continue;
                }

                GameObject obj = UIPool.Request(GameGUIIElement.POOL_EMBLEM_ITEM_ID);

                GUIEmblemItemInfo itemInfo = obj.GetComponentInChildren<GUIEmblemItemInfo>();

                // A pooled object without the expected component goes straight back to its pool
                // and is not tracked.
                if (itemInfo == null)
                {
                    UIPool.Return(GameGUIIElement.POOL_EMBLEM_ITEM_ID, obj);
                }
                else
                {
                    obj.transform.parent = this.EXT_EmblemListParentGrid.transform;
                    obj.transform.localPosition = Vector3.zero;
                    obj.transform.localScale = Vector3.one;

                    itemInfo.SetInfo(table, item.Value);

                    this.m_HasEmblemItemList.Add(obj);
                }
            }

            // Sets the grid's repositionNow flag and also lays the grid out immediately.
            EXT_EmblemListParentGrid.repositionNow = true;
            EXT_EmblemListParentGrid.Reposition();
        }

        private void UpdateEmblemExchageItem()
        {
            // Resets both selections to 0 so the plus and minus handlers stay inactive until a
            // target is chosen. The material count is not reset here; choosing a material of a
            // different type resets it.
            mCurSelectEmblemMaterialIndex = 0;
            mCurSelectEmblemTargetIndex = 0;

            // Each HUD widget is checked with Unity's object truth test, which treats both
            // unassigned and destroyed objects as false.
            if (EXT_HUD_EmblemTargetItemInfo)
            {
                EXT_HUD_EmblemTargetItemInfo.sprite2D = null;
            }

            if (EXT_HUD_EmblemMaterialItemInfo)
            {
                EXT_HUD_EmblemMaterialItemInfo.sprite2D = null;
            }

            if (EXT_HUD_EmblemTargetItemValue)
            {
                EXT_HUD_EmblemTargetItemValue.text = "0";
            }

            if (EXT_HUD_EmblemMaterialItemValue)
            {
                EXT_HUD_EmblemMaterialItemValue.text = "0";
            }

            this.ReturnAllExchageEmblemItems();

            Game.Table.Table tableItems = Game.Table.Manager.GetTable<Game.Table.Emblem>();

            // The target side lists every row of the Emblem table, including types the user does
            // not own.
            foreach (KeyValuePair<long, ITableItem> table in tableItems.Elements)
            {
                Game.Table.Emblem emblemTable = table.Value as Game.Table.Emblem;

                if (emblemTable == null)
                {
                    continue;
                }

                GameObject obj = UIPool.Request(GameGUIIElement.POOL_EMBLEM_ITEM_TARGE_ID);

                GUIEmblemTargetItemInfo itemInfo = obj.GetComponentInChildren<GUIEmblemTargetItemInfo>();

                if (itemInfo == null)
                {
                    UIPool.Return(GameGUIIElement.POOL_EMBLEM_ITEM_TARGE_ID, obj);
                }
                else
                {
                    obj.transform.parent = this.EXT_ExchageEmblemTargetParentGrid.transform;
                    obj.transform.localPosition = Vector3.zero;
                    obj.transform.localScale = Vector3.one;

                    itemInfo.SetInfo(emblemTable);

                    this.m_EmblemTargetIItemList.Add(obj);
                }
            }

            EXT_ExchageEmblemTargetParentGrid.Reposition();

            Game.User.Inventory inven = IManager<UserManager>.Instance.Get<Game.User.Inventory>();

            // The material side lists only owned emblems with a nonzero count, using the same skip
            // rules as UpdateEmblemItem.
            foreach (KeyValuePair<int, int> item in inven.m_EmblemitemList)
            {
                if (item.Value == 0)
                {
                    continue;
                }

                Game.Table.Emblem table = Game.Table.Manager.Get<Game.Table.Emblem>(item.Key);

                if (table == null)
                {
                    continue;
                }

                GameObject obj = UIPool.Request(GameGUIIElement.POOL_EMBLEM_ITEM_MATERIL_ID);

                GUIEmblemMaterialItemInfo itemInfo = obj.GetComponentInChildren<GUIEmblemMaterialItemInfo>();

                if (itemInfo == null)
                {
                    UIPool.Return(GameGUIIElement.POOL_EMBLEM_ITEM_MATERIL_ID, obj);
                }
                else
                {
                    obj.transform.parent = this.EXT_ExchageEmblemMaterialParentGrid.transform;
                    obj.transform.localPosition = Vector3.zero;
                    obj.transform.localScale = Vector3.one;

                    itemInfo.SetInfo(table, item.Value);

                    this.m_EmblemMaterialItemList.Add(obj);
                }
            }

            EXT_ExchageEmblemMaterialParentGrid.Reposition();
        }

        /// <summary>
        /// Null entries are skipped; a destroyed object compares equal to null in Unity. Each
        /// entry's info is cleared before the object goes back to its pool.
        /// </summary>
        private void ReturnAllEmblemItems()
        {
            for (int i = 0; i < this.m_HasEmblemItemList.Count; ++i)
            {
                if (this.m_HasEmblemItemList[i] == null)
                {
                    continue;
                }

                var eInfo = this.m_HasEmblemItemList[i].transform.GetComponentInChildren<GUIEmblemItemInfo>();

                if (eInfo != null)
                {
                    eInfo.ClearInfo();
                }

                UIPool.Return(GameGUIIElement.POOL_EMBLEM_ITEM_ID, this.m_HasEmblemItemList[i]);
            }

            this.m_HasEmblemItemList.Clear();
        }

        /// <summary>
        /// Empties both exchange lists, returning each object to the pool it was requested from.
        /// </summary>
        private void ReturnAllExchageEmblemItems()
        {
            for (int i = 0; i < this.m_EmblemTargetIItemList.Count; ++i)
            {
                if (this.m_EmblemTargetIItemList[i] == null)
                {
                    continue;
                }

                var eInfo = this.m_EmblemTargetIItemList[i].transform.GetComponentInChildren<GUIEmblemTargetItemInfo>();

                if (eInfo != null)
                {
                    eInfo.ClearInfo();
                }

                UIPool.Return(GameGUIIElement.POOL_EMBLEM_ITEM_TARGE_ID, this.m_EmblemTargetIItemList[i]);
            }

            this.m_EmblemTargetIItemList.Clear();

            for (int i = 0; i < this.m_EmblemMaterialItemList.Count; ++i)
            {
                if (this.m_EmblemMaterialItemList[i] == null)
                {
                    continue;
                }

                var eInfo = this.m_EmblemMaterialItemList[i].transform.GetComponentInChildren<GUIEmblemMaterialItemInfo>();

                if (eInfo != null)
                {
                    eInfo.ClearInfo();
                }

                UIPool.Return(GameGUIIElement.POOL_EMBLEM_ITEM_MATERIL_ID, this.m_EmblemMaterialItemList[i]);
            }

            this.m_EmblemMaterialItemList.Clear();
        }

        /// <summary>
        /// How many material emblems the exchange will spend. It starts at 0, moves in steps of the
        /// Value of the IntegerValue row keyed 53, and is reset to 0 when a different material is
        /// picked.
        /// </summary>
        public int ExchageEmblemMaterialCount
        {
            get { return this.mExchageEmblemMaterialCount; }
        }

        private int mExchageEmblemMaterialCount = 0;

        /// <summary>
        /// Radio-style selection: every material entry except ob is deselected. The overload below
        /// does the same for target entries.
        /// </summary>
        public void Toggle_IgnoreDeSelectExchageEmblemTarget(GUIEmblemMaterialItemInfo ob)
        {
            for (int i = 0; i < this.m_EmblemMaterialItemList.Count; ++i)
            {
                if (this.m_EmblemMaterialItemList[i] == null)
                {
                    continue;
                }

                GUIEmblemMaterialItemInfo itemInfo = this.m_EmblemMaterialItemList[i].transform.GetComponentInChildren<GUIEmblemMaterialItemInfo>();

                if (itemInfo == null)
                {
                    continue;
                }

                if (ob == itemInfo)
                {
                    continue;
                }

                itemInfo.DeSelect();
            }
        }

        public void Toggle_IgnoreDeSelectExchageEmblemTarget(GUIEmblemTargetItemInfo ob)
        {
            for (int i = 0; i < this.m_EmblemTargetIItemList.Count; ++i)
            {
                if (this.m_EmblemTargetIItemList[i] == null)
                {
                    continue;
                }

                GUIEmblemTargetItemInfo itemInfo = this.m_EmblemTargetIItemList[i].transform.GetComponentInChildren<GUIEmblemTargetItemInfo>();

                if (itemInfo == null)
                {
                    continue;
                }

                if (ob == itemInfo)
                {
                    continue;
                }

                itemInfo.DeSelect();
            }
        }

        /// <summary>
        /// Returns early when ob or the HUD sprite is missing, and in that case the target type is
        /// not stored.
        /// </summary>
        public void Set_ExchageEmblemTargetInfo(GUIEmblemTargetItemInfo ob)
        {
            if (ob == null)
            {
                return;
            }

            if (EXT_HUD_EmblemTargetItemInfo == null)
            {
                return;
            }

            EXT_HUD_EmblemTargetItemInfo.sprite2D = ob.EXT_icon.sprite2D;

            // Stores the target type, then disables the select button on the material entry of the
            // same type, so one type cannot be both source and target.
            mCurSelectEmblemTargetIndex = ob.GetEmblemType();

            for (int i = 0; i < this.m_EmblemMaterialItemList.Count; ++i)
            {
                if (this.m_EmblemMaterialItemList[i] == null)
                {
                    continue;
                }

                GUIEmblemMaterialItemInfo itemInfo = this.m_EmblemMaterialItemList[i].transform.GetComponentInChildren<GUIEmblemMaterialItemInfo>();

                if (itemInfo == null)
                {
                    continue;
                }

                if (mCurSelectEmblemTargetIndex == itemInfo.GetEmblemType())
                {
                    itemInfo.ActiveSelectButton(false);
                }
                else
                {
                    itemInfo.ActiveSelectButton(true);
                }
            }
        }

        public void Set_ExchageEmblemMaterialInfo(GUIEmblemMaterialItemInfo ob)
        {
            if (ob == null)
            {
                return;
            }

            if (EXT_HUD_EmblemMaterialItemInfo == null)
            {
                return;
            }

            // The icon is refreshed even when the same material is picked again. In that case the
            // method returns before the count is touched, so the chosen amount is kept.
            EXT_HUD_EmblemMaterialItemInfo.sprite2D = ob.EXT_icon.sprite2D;

            if (mCurSelectEmblemMaterialIndex == ob.GetEmblemType())
            {
                return;
            }

            mCurSelectEmblemMaterialIndex = ob.GetEmblemType();

            // A different material type resets the amount to 0 and zeroes both HUD labels.
            mExchageEmblemMaterialCount = 0;

            Set_ExchageEmblemTargetInfoValue(0);
            Set_ExchageEmblemMaterialValue(0);

            // Disables the select button on the target entry of the same type as the new material
            // and enables all the others.
            for (int i = 0; i < this.m_EmblemTargetIItemList.Count; ++i)
            {
                if (this.m_EmblemTargetIItemList[i] == null)
                {
                    continue;
                }

                GUIEmblemTargetItemInfo itemInfo = this.m_EmblemTargetIItemList[i].transform.GetComponentInChildren<GUIEmblemTargetItemInfo>();

                if (itemInfo == null)
                {
                    continue;
                }

                if (mCurSelectEmblemMaterialIndex == itemInfo.GetEmblemType())
                {
                    itemInfo.ActiveSelectButton(false);
                }
                else
                {
                    itemInfo.ActiveSelectButton(true);
                }
            }
        }

        /// <summary>
        /// Silently skipped when the label is not assigned.
        /// </summary>
        public void Set_ExchageEmblemTargetInfoValue(int Count)
        {
            if (EXT_HUD_EmblemTargetItemValue == null)
            {
                return;
            }

            EXT_HUD_EmblemTargetItemValue.text = Count.ToString();
        }

        /// <summary>
        /// Silently skipped when the label is not assigned.
        /// </summary>
        public void Set_ExchageEmblemMaterialValue(int Count)
        {
            if (EXT_HUD_EmblemMaterialItemValue == null)
            {
                return;
            }

            EXT_HUD_EmblemMaterialItemValue.text = Count.ToString();
        }

        /// <summary>
        /// Takes one step off the material count. Nothing happens without a chosen target or with
        /// none of the material owned.
        /// </summary>
        public void OnExchageEmblemValueMinus()
        {
            if (mCurSelectEmblemTargetIndex == 0)
            {
                return;
            }

            Game.User.Inventory inven = IManager<UserManager>.Instance.Get<Game.User.Inventory>();

            int haveCount = inven.GetEmblemCount(this.CurSelectEmblemMaterialIndex);

            if (haveCount == 0)
            {
                return;
            }

            Game.Table.IntegerValue intTable = Game.Table.Manager.Get<Game.Table.IntegerValue>(53);
            int bakCount = mExchageEmblemMaterialCount;

            mExchageEmblemMaterialCount -= intTable.Value;

            // If the subtraction goes below 0, the previous value is restored. With a step of 10,
            // 30 becomes 20 and the labels show 2 and 20; at 0 the count stays 0 and both labels
            // show 0.
            if (mExchageEmblemMaterialCount < 0)
            {
                mExchageEmblemMaterialCount = bakCount;
            }

            if (mExchageEmblemMaterialCount <= 0)
            {
                Set_ExchageEmblemTargetInfoValue(0);
                Set_ExchageEmblemMaterialValue(0);
            }
            else
            {
                Set_ExchageEmblemTargetInfoValue(mExchageEmblemMaterialCount / intTable.Value);
                Set_ExchageEmblemMaterialValue(mExchageEmblemMaterialCount);
            }
        }

        /// <summary>
        /// Adds one step to the material count, with the same guards as the minus handler.
        /// </summary>
        public void OnExchageEmblemValuePlus()
        {
            if (mCurSelectEmblemTargetIndex == 0)
            {
                return;
            }

            Game.User.Inventory inven = IManager<UserManager>.Instance.Get<Game.User.Inventory>();

            int haveCount = inven.GetEmblemCount(this.CurSelectEmblemMaterialIndex);

            if (haveCount == 0)
            {
                return;
            }

            Game.Table.IntegerValue intTable = Game.Table.Manager.Get<Game.Table.IntegerValue>(53);
            int bakCount = mExchageEmblemMaterialCount;

            mExchageEmblemMaterialCount += intTable.Value;

            // If the new count would exceed the amount owned, the previous value is kept. With a
            // step of 10 and 25 owned, the count goes 0, 10, 20, and a third press stays at 20;
            // the target label shows 20 / 10 = 2.
            if (mExchageEmblemMaterialCount > haveCount)
            {
                mExchageEmblemMaterialCount = bakCount;
            }

            Set_ExchageEmblemTargetInfoValue(mExchageEmblemMaterialCount / intTable.Value);
            Set_ExchageEmblemMaterialValue(mExchageEmblemMaterialCount);
        }

        public void OnExchageEmblemProcess()
        {
            // Validation order: material row, target row, nonzero amount, then different types.
            // Each failure shows its own message and stops.
            Game.Table.Emblem materialEmblem = Game.Table.Manager.Get<Game.Table.Emblem>(mCurSelectEmblemMaterialIndex);

            if (materialEmblem == null)
            {
                Game.GUI.MessageBox.ShowConfirm(GameText.GetText(135), NGUIText.Alignment.Automatic);
                return;
            }

            Game.Table.Emblem targetEmblem = Game.Table.Manager.Get<Game.Table.Emblem>(mCurSelectEmblemTargetIndex);

            if (targetEmblem == null)
            {
                Game.GUI.MessageBox.ShowConfirm(GameText.GetText(136), NGUIText.Alignment.Automatic);
                return;
            }

            if (mExchageEmblemMaterialCount == 0)
            {
                Game.GUI.MessageBox.ShowConfirm(GameText.GetText(134), NGUIText.Alignment.Automatic);
                return;
            }

            if (mCurSelectEmblemTargetIndex == mCurSelectEmblemMaterialIndex)
            {
                Game.GUI.MessageBox.ShowConfirm(GameText.GetText(133), NGUIText.Alignment.Automatic);
                return;
            }

            IntegerValue intTable = Game.Table.Manager.Get<Game.Table.IntegerValue>(53);

            // Integer division. For example, 30 material emblems with a step of 10 gives 3
            // targets.
            int targetCount = mExchageEmblemMaterialCount / intTable.Value;

            // 마법인,     10개를        사용하여,          신조인,     1개로        합성하시겠습니까?.
            string exchageStr = string.Format(GameText.GetText(109)
                , GameText.GetText(materialEmblem.NameStrIndex)
                , mExchageEmblemMaterialCount
                , GameText.GetText(targetEmblem.NameStrIndex)
                , targetCount);

            // The request is built only when OK is pressed, and it reads the fields at that moment
            // rather than when the dialog was opened.
            System.Action action = () =>
                {
                    Share.Packet.CtoS.EmblemExchange send = new Share.Packet.CtoS.EmblemExchange();
                    send.FromID = this.CurSelectEmblemMaterialIndex;
                    send.FromCount = this.mExchageEmblemMaterialCount;
                    send.ToID = this.mCurSelectEmblemTargetIndex;

                    Http.Instance.Send(send, true, null);
                };

            Game.GUI.MessageBox.ShowOKCancel(exchageStr, action, null, 70030, 70031, true, NGUIText.Alignment.Automatic);
        }

        #endregion Emblem

        /// <summary>
        /// Totals the SellMoney of the UnitLevel row looked up by each selected unit's LevelGroup
        /// and current Level. Items that are not DraderexItem or that have no Unit row are skipped.
        /// For example, two units worth 500 and 1200 give 1700.
        /// </summary>
        public int GetSelectedSellMoney()
        {
            int money = 0;

            int itemCount = this.m_selldraderexList.Count();
            IItem item = null;

            for (int i = 0; i < itemCount; ++i)
            {
                item = this.m_selldraderexList[i];
                Game.User.DraderexItem draderexItem = item as Game.User.DraderexItem;

                if (draderexItem == null)
                {
                    continue;
                }

                Game.Table.Unit find = Game.Table.Manager.Get<Game.Table.Unit>(draderexItem.Index());

                if (find == null)
                {
                    continue;
                }

                Game.Table.UnitLevel levelItem = Game.Table.Manager.Get<Game.Table.UnitLevel>(find.LevelGroup, draderexItem.Level);

                money += levelItem.SellMoney;
            }

            return money;
        }

        public void OnClickSellSelect(bool select, IItem item)
        {
            // Removing first keeps the item on the list at most once; re-selecting it moves it to
            // the end, and deselecting leaves it off.
            this.m_selldraderexList.Remove(item);

            if (select)
            {
                this.m_selldraderexList.Add(item);
            }
        }

        public void OnClickDecompSelect(bool select, IItem item)
        {
            // Same remove-then-add rule as OnClickSellSelect, applied to the decomposition list.
            this.m_decompdraderexLise.Remove(item);

            if (select)
            {
                this.m_decompdraderexLise.Add(item);
            }
        }

        /// <summary>
        /// Counts the sale list, which holds each item at most once.
        /// </summary>
        public int GetSelectedSellCount()
        {
            return this.m_selldraderexList.Count();
        }

        public int GetSelectedDecompCount()
        {
            return this.m_decompdraderexLise.Count();
        }

        /// <summary>
        /// Returns the IDs in selection order, skipping ID 0. Content types other than DIGISELL and
        /// DECOMP produce an empty list.
        /// </summary>
        public List<long> GetSelectedDraderexs(E_ContentsType t)
        {
            List<long> selectedDraderex = new List<long>();

            if (t == E_ContentsType.DIGISELL)
            {
                for (int i = 0; i < this.m_selldraderexList.Count; ++i)
                {
                    if (this.m_selldraderexList[i].ID == 0)
                    {
                        continue;
                    }

                    selectedDraderex.Add(this.m_selldraderexList[i].ID);
                }
            }
            else if (t == E_ContentsType.DECOMP)
            {
                for (int i = 0; i < this.m_decompdraderexLise.Count; ++i)
                {
                    if (this.m_decompdraderexLise[i].ID == 0)
                    {
                        continue;
                    }

                    selectedDraderex.Add(this.m_decompdraderexLise[i].ID);
                }
            }

            return selectedDraderex;
        }

        /// <summary>
        /// 팀설정 해방할 때 선택된 아이템 리스트 초기화
        /// </summary>
        public void OffAllSelectItem()
        {
            // Empties both lists, then tells every slot to drop its selection mark.
            this.m_selldraderexList.Clear();
            this.m_decompdraderexLise.Clear();

            foreach (var item in this.SlotList)
            {
                // Entries with no slot object are skipped.
                if (item.Value == null)
                {
                    continue;
                }

                var guiitem = item.Value;

                if (guiitem == null)
                {
                    continue;
                }

                guiitem.OffSelectItem();
            }
        }

        /// <summary>
        /// Refills the slots from the current m_invenitemList without changing DataNum. Use it when
        /// item states change but the list itself does not.
        /// </summary>
        public void RefreshList()
        {
            this.ScrollView.InitData();
        }
    }
}

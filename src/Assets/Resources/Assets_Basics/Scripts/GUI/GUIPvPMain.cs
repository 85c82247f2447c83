/*
 * Runs the PvP lobby screen: the player's PvP stats, stamina recharge and season countdown, and a
 * scrolling ranking list that switches among top, friend and own-rank views. Click handlers either
 * redraw from data cached in PvPInformation and the user managers, or have PvPInformation send a
 * request. Replies arrive through the packet events registered in Start, whose handlers set the
 * tab and rebuild the list through UpdateRankingList, InitDataInfinite and then InitObject for
 * each visible row. OnUpdate refreshes the timers and, after a season rollover, re-requests PvP
 * info. The static page index and refresh flag are shared by every instance. GUIPvPOtherUserInfo
 * draws another player's team from the user info held by its logic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TORROVEL;
using Share;
using Share.Packet;
using Share.Packet.CtoS;
using Share.Packet.StoC;
using Game;
using Game.GUI;
using Game.Table;
using Game.User;
using Game.Network;
using Game.SceneUtility;
using FriendGetList = Share.Packet.StoC.FriendGetList;
using Friend = Game.User.Friend;
using static Share.Const_Stamina;
using PvPMyRanking = Share.Packet.StoC.PvPMyRanking;
using PvPTopRanking = Share.Packet.StoC.PvPTopRanking;
using PvPReward = Share.Packet.CtoS.PvPReward;
using ErrorCode = Share.E_ErrorCode;
using Manager = Game.Table.Manager;
using Action = System.Action;
using String = System.String;

namespace Game.Lobby
{
    public class GUIPvPMain : InfiniteScrollViewMono<GUIPvPRankItemInfo>
    {
        /// <summary>
        /// Number of rank row objects InitCreate instantiates under the grid; the scroll view
        /// reuses these rows for every entry.
        /// </summary>
        private const int MAX_COUNT = 6;
        /// <summary>
        /// Highest page count for top ranking; OnClickNextTopRankInfo stops at zero-based page 4.
        /// </summary>
        private const int mMaxRankPage = 5;        //현재 5페이지 까지

        /// <summary>
        /// List currently bound to the scroll view, held by reference; it stays null until the
        /// first UpdateRankingList, and InitObject and InitDataInfinite both read it.
        /// </summary>
        List<RankingInfo> m_currentRankingInfoList;

        public UILabel EXT_RankLabel;
        public UILabel EXT_WinPerLabel;
        public UILabel EXT_WinCountLabel;
        public UILabel EXT_LoseCountLabel;
        public UILabel EXT_PvPointLabel;
        public UILabel EXT_PvPJoinEnableCount;
        public UILabel EXT_PvPJoinNextChargetTime;
        public UILabel EXT_PvPResetTime;

        public UIGrid EXT_TopRankInfoGrid;
        public GameObject EXT_RankItemPrefab;

        /// <summary>
        /// Row objects created in InitCreate; ReturnGuiRankItems destroys them and empties this
        /// list.
        /// </summary>
        List<GameObject> m_objectList = new List<GameObject>();
        List<GameObject> mGUIRankItems = new List<GameObject>();
        /// <summary>
        /// Indexed by the integer value of eViewRankType in SetTapButton, so the order must be top,
        /// friend, my rank.
        /// </summary>
        public List<GUITapButtonInfo> mTapButtons = new List<GUITapButtonInfo>();
        public UILabel EXT_CurPageLabel;
        /// <summary>
        /// Values double as indices into mTapButtons; only the first three have a tab and a view.
        /// </summary>
        public enum eViewRankType
        {
            VRT_TOP_RANK,
            VRT_FRIEND_RANK,
            VRT_MY_RANK,
            NONE
        }
        /// <summary>
        /// Starts as VRT_TOP_RANK, the enum default, so a fresh instance opens on the top ranking.
        /// </summary>
        eViewRankType mCurViewRankType;
        public GameObject EXT_TopRankViewMenu;
        public GameObject EXT_FriendRankViewMenu;

        /// <summary>
        /// Counts rollover refreshes seen by OnUpdate; requests go out only while it is below 3,
        /// and nothing shown resets it.
        /// </summary>
        int mProcessInSendCount;
        /// <summary>
        /// Seconds accumulated by OnUpdate; it is cleared only after a rollover refresh.
        /// </summary>
        float mCurUpdateTime;
        /// <summary>
        /// Static, so it is shared across instances; set when a season rollover is reported and
        /// cleared by a successful PvP info reply, so the rollover is reported once per reply.
        /// </summary>
        public static bool mbSendUpdatePvPInfo = false;       //최초 한번 갱신

        /// <summary>
        /// Zero-based page of the top ranking. The page label shows it plus one, and
        /// InitDataInfinite multiplies it by the per-page count to place the scroll position.
        /// </summary>
        public static int mCurRankPage = 0;

        public UISlider EXT_PvPLeftTimeBar;

        #region InfiniteScrollViewMono 재정의 함수
        public void Awake()
        {
            // The scroll view base is set up before the rows exist.
            AwakeInfinite();
            InitCreate();
        }
        private void InitCreate()
        {
            // Each row is parented under the grid at unit scale and zero position, takes the
            // grid's layer so the same camera draws it, and gets MyObject as its message target.
            for (int i = 0; i < MAX_COUNT; ++i)
            {
                GameObject go = GameObject.Instantiate(EXT_RankItemPrefab) as GameObject;
                go.transform.parent = EXT_TopRankInfoGrid.transform;
                go.transform.localScale = Vector2.one;
                go.transform.localPosition = Vector2.zero;
                GameUtil.SetGameObjectLayer(go, EXT_TopRankInfoGrid.gameObject.layer);
                GUIPvPRankItemInfo item = go.GetComponent<GUIPvPRankItemInfo>();
                item.MessageObject = MyObject;
                m_objectList.Add(go);
            }
        }
        //초기화시 보여지는 데이터 셋팅
        protected override GUIPvPRankItemInfo InitObject(GameObject obj, int datapos)
        {
            // The base returns null when the object has no row component. A position past the end
            // of the bound list also returns null; with three entries, datapos 3 yields null and
            // the row gets no data.
            GUIPvPRankItemInfo item = base.InitObject(obj, datapos);
            if (null == item)
                return null;
            if (m_currentRankingInfoList.Count <= datapos)
                return null;

            RankingInfo rankinfo = m_currentRankingInfoList[datapos];
            item.SetInfo(rankinfo.NickName, rankinfo.PvpPoint, rankinfo.PvpRank, rankinfo.DraderexIndex, rankinfo.AccountID);
            return item;
        }
        #endregion

        #region Start    
        void Start()
        {
            // Each handler is tied to a route and later reads the stored reply for that same route
            // from Http.
            AddPacketReceiveEvent<FriendGetList>("/Friend/GetList", OnFriendGetList);
            AddPacketReceiveEvent<Share.Packet.StoC.PvpInfo>("/PvP/Info", OnPvPInfo);
            AddPacketReceiveEvent<PvPMyRanking>("/PvP/MyRanking", OnPvPMyRanking);
            AddPacketReceiveEvent<PvPTopRanking>("/PvP/TopRanking", OnPvPTopRanking);
            AddPacketReceiveEvent<Share.Packet.StoC.PvPBatchInfo>("/PvP/BatchInfo", OnPvPBatchInfo);
        }
        #endregion
        #region OnReceive      
        void OnFriendGetList()
        {
            FriendGetList getpacket = SingleMonoBehaviour<Http>.Instance.GetReceivePakcet<FriendGetList>("/Friend/GetList");
            // A missing or failed reply leaves the screen unchanged.
            if (null == getpacket || getpacket.ErrorCode != ErrorCode.SUCCESS)
            {
                return;
            }
            // The friend view is rebuilt from the Friend user data, not from this packet; the
            // packet is only checked for success.
            SetTapButton(eViewRankType.VRT_FRIEND_RANK);
            UpdateFriendRankInfo();
        }
        void OnPvPInfo()
        {
            Share.Packet.StoC.PvpInfo getpacket = SingleMonoBehaviour<Http>.Instance.GetReceivePakcet<Share.Packet.StoC.PvpInfo>("/PvP/Info");
            if (null == getpacket || getpacket.ErrorCode != ErrorCode.SUCCESS)
            {
                return;
            }
            // Clearing the flag lets ProcessUpdateSeasonPvPEndTimeLeft report a later rollover
            // again.
            mbSendUpdatePvPInfo = false;
            UpdateMyAreaInfo();
        }
        void OnPvPMyRanking()
        {
            PvPMyRanking getpacket = SingleMonoBehaviour<Http>.Instance.GetReceivePakcet<PvPMyRanking>("/PvP/MyRanking");
            if (null == getpacket || getpacket.ErrorCode != ErrorCode.SUCCESS)
            {
                return;
            }
            SetTapButton(eViewRankType.VRT_MY_RANK);
            UpdateMyRankInfo();
        }
        void OnPvPTopRanking()
        {
            PvPTopRanking getpacket = SingleMonoBehaviour<Http>.Instance.GetReceivePakcet<PvPTopRanking>("/PvP/TopRanking");
            if (null == getpacket || getpacket.ErrorCode != ErrorCode.SUCCESS)
            {
                return;
            }
            // An empty ranking leaves the current list and tab untouched.
            if (getpacket.rankingList.Count <= 0)
                return;
            // Rows come from PvPInformation.mRankingList; the tab is not switched here.
            UpdateTopRankInfo();
        }
        void OnPvPBatchInfo()
        {
            Share.Packet.StoC.PvPBatchInfo getpacket = SingleMonoBehaviour<Http>.Instance.GetReceivePakcet<Share.Packet.StoC.PvPBatchInfo>("/PvP/BatchInfo");
            if (null == getpacket || getpacket.ErrorCode != ErrorCode.SUCCESS)
            {
                return;
            }
            LogicPvPMain Logic = MyLoic as LogicPvPMain;
            // The received info replaces the cached entry in the logic's list. Because
            // SendPvpBatchInfo cleared UpdateRefresh, the OnClickDetailInfo call below can find it
            // by AccountID and open the detail view.
            Logic.OtherUserInfoList.Remove(getpacket.matchUserInfo);
            Logic.OtherUserInfoList.Add(getpacket.matchUserInfo);      //해당 유저 정보 갱신
            OnClickDetailInfo(getpacket.matchUserInfo.AccountID);
        }
        #endregion
        #region OnBegin     
        public override void OnBegin()
        {
        }
        //현재 FriendList(use) RankList(pvp) 릴리즈
        public void ReturnGuiRankItems()
        {
            // Null entries are skipped because Unity reports destroyed objects as null. Rows are
            // created only in Awake, so after this the grid has no rows until a new instance
            // wakes.
            for (int i = 0; i < m_objectList.Count; ++i)
            {
                GameObject obj = m_objectList[i];
                if (null == obj)
                    continue;
                GameObject.Destroy(obj);
            }
            m_objectList.Clear();
            mGUIRankItems.Clear();
        }
        #endregion
        #region OnUpdate    
        public override void OnUpdate()
        {
            // An inactive screen does not advance the timer.
            if (!this.gameObject.activeSelf)
                return;
            mCurUpdateTime += Time.deltaTime;
            // Since the accumulator is cleared only on a rollover, once a second has passed the
            // timers are redrawn every frame.
            if (mCurUpdateTime < 1.0f) return;
            // Result 1 means the season is running, 2 means it has ended with no refresh due, and
            // 3 means a new season has started and a refresh is due.
            int result = ProcessUpdateSeasonPvPEndTimeLeft();
            if (result != 3)
                return;
            mbSendUpdatePvPInfo = true;
            // Whether or not the request is sent, the counter still rises and the timer resets;
            // after three rollovers no more requests are sent.
            if (mProcessInSendCount < 3)
            {
                Http httpInst = SingleMonoBehaviour<Http>.Instance;
                httpInst.Send(new Share.Packet.CtoS.PvpInfo());
            }
            ++mProcessInSendCount;
            mCurUpdateTime = 0.0f;
        }
        #endregion
        #region OnEnd 
        public override void OnEnd()
        {
            ReturnGuiRankItems();
        }
        #endregion
        #region OnShow     
        public override void Show()
        {
            // Show redraws from cached data: it restores the last chosen tab and its list without
            // sending a request.
            UpdateMyAreaInfo();

            SetTapButton(mCurViewRankType);
            switch (mCurViewRankType)
            {
                case eViewRankType.VRT_TOP_RANK:
                    UpdateTopRankInfo();
                    break;
                case eViewRankType.VRT_FRIEND_RANK:
                    UpdateFriendRankInfo();
                    break;
                case eViewRankType.VRT_MY_RANK:
                    UpdateMyRankInfo();
                    break;
            }
        }
        //유저 정보 창으로 뛰우지않고 Hide시에 pvp Main창 닫음
        public override void Hide()
        {
            // Hiding the screen pops the PvP main logic, so the screen closes instead of staying
            // behind.
            IManager<LogicManager>.Instance.PopGameLogic();
        }
        #endregion
        //pvp 스테이지 번호
        public static int GetPVPStageIndex()
        {
            // Returns the StageID of the first PvPDungeon row in the table's iteration order, or 0
            // when there is none.
            int retStage = 0;
            Table.Table table = Game.Table.Manager.GetTable<SpecialDungeon>();
            foreach (KeyValuePair<long, ITableItem> iter in table.Elements)
            {
                SpecialDungeon si = iter.Value as SpecialDungeon;
                if (si.Stage_type == SpecialDungeon.StageType.PvPDungeon)
                {
                    retStage = si.StageID;
                    break;
                }
            }
            return retStage;
        }
        #region PVP 참여 (OnClickPvPReady)     
        public void OnClickPvPReady()
        {
            Game.User.Information inform = IManager<UserManager>.Instance.Get<Game.User.Information>();
            DateTime curTime = SynchronizationTime.GetSysDate();
            TimeSpan span = inform.SeasonPvPEndTime - curTime;
            // A season that has ended blocks entry before any stage lookup.
            if (span.Ticks <= 0)
            {
                MessageBox.ShowError(GameText.GetText(145));
                return;
            }

            int ss_index = GetPVPStageIndex();
            Game.Table.Stage stage = Game.Table.Manager.Get<Game.Table.Stage>(ss_index);
            // Nothing starts when the table has no Stage for the found index, for example index 0
            // when no PvP dungeon row exists.
            if (null == stage)
                return;

            // After the stage starter is pushed, the main lobby icon gets the current and maximum
            // PvP stamina.
            LogicStageStarter.PushStageStarter(E_StageType.PVP, 0, ss_index);
            LogicMainLobby loc = IManager<LogicManager>.Instance.Get<LogicMainLobby>();
            Information userInfo = IManager<UserManager>.Instance.Get<Information>();
            int staminaCount = userInfo.StaminaContainer.GetStaminaCount(E_StaminaType.PVP_STAMINA);
            int maxStaminaCount = userInfo.StaminaContainer.GetMaxStamina(E_StaminaType.PVP_STAMINA);
            loc.SetIconState(2, staminaCount, maxStaminaCount);
        }
        #endregion
        #region PVP 보상 수령 (OnClickPvPRewardMenu)    
        public void OnClickPvPRewardMenu()
        {
            LogicPvPMain Myloic = MyLoic as LogicPvPMain;
            // The reward window is opened by the logic, not by this GUI.
            Myloic.RewardWindowView(true);
        }
        #endregion
        #region PVP 보상 수령 버튼 (OnClickPvPRewardRecv)   
        public void OnClickPvPRewardRecv()
        {
            Game.User.Information inform = IManager<UserManager>.Instance.Get<Game.User.Information>();
            // The request is sent only if the reward has not been taken; otherwise text 139 is
            // shown and nothing is sent.
            if (inform.IsTakenReward == false)
            {
                PvPReward packet = new PvPReward();
                Http httpInst = SingleMonoBehaviour<Http>.Instance;
                httpInst.Send(packet);
            }
            else
                MessageBox.ShowOK(GameText.GetText(139));

        }
        #endregion
        #region PVP 순위 내역 변경 (SetTapButton)     
        public void SetTapButton(eViewRankType ViewRankType)
        {
            // Every focus sprite is hidden before one is lit, so at most one tab looks selected.
            for (int i = 0; i < mTapButtons.Count; ++i)
            {
                mTapButtons[i].FocusSpr.gameObject.SetActive(false);
            }
            // The enum value is used as an index, so it must lie within mTapButtons; with a single
            // button, no focus is shown.
            if (mTapButtons.Count > 1)
            {
                if (mTapButtons[(int)ViewRankType] != null)
                {
                    mTapButtons[(int)ViewRankType].FocusSpr.gameObject.SetActive(true);
                }
            }
            // The chosen type is kept so Show can restore it later.
            mCurViewRankType = ViewRankType;
            EXT_TopRankViewMenu.SetActive(false);
            EXT_FriendRankViewMenu.SetActive(false);
            // Only top and friend have a sub-menu; the my-rank view shows neither.
            switch (ViewRankType)
            {
                case eViewRankType.VRT_TOP_RANK:
                    EXT_TopRankViewMenu.SetActive(true);
                    break;
                case eViewRankType.VRT_FRIEND_RANK:
                    EXT_FriendRankViewMenu.SetActive(true);
                    break;
            }
            // The grid is laid out at once so rows do not keep stale positions for a frame.
            EXT_TopRankInfoGrid.repositionNow = true;
            EXT_TopRankInfoGrid.Reposition();
        }
        #endregion
        #region PVP 남은시간 UI Update (UpdatePvPChargetTime)   
        void UpdatePvPChargetTime()
        {
            Game.User.Information inform = IManager<UserManager>.Instance.Get<Game.User.Information>();
            TimeSpan timeSpan = inform.StaminaContainer.FindStamina(E_StaminaType.PVP_STAMINA).RemainingTime;
            if (EXT_PvPJoinNextChargetTime == null)
                return;
            int staminaCount = inform.StaminaContainer.GetStaminaCount(E_StaminaType.PVP_STAMINA);
            int maxStaminaCount = inform.StaminaContainer.GetMaxStamina(E_StaminaType.PVP_STAMINA);
            if (EXT_PvPJoinEnableCount)
                EXT_PvPJoinEnableCount.text = string.Format("{0} / {1}", staminaCount, maxStaminaCount);
            // A full stamina bar shows 00:00, whatever the remaining time says.
            if (staminaCount >= maxStaminaCount)
            {
                EXT_PvPJoinNextChargetTime.text = string.Format("00:00");
            }
            else
            {
                // A negative span shows 00:00. Under an hour the format is mm:ss; otherwise the
                // format reorders its arguments into hh:mm:ss, so 1h 5m 9s shows "01:05:09".
                if (timeSpan.Hours < 0)
                    EXT_PvPJoinNextChargetTime.text = string.Format("{0:D2}:{1:D2}", 0, 0);
                else
                {
                    if (timeSpan.Hours == 0)
                    {
                        EXT_PvPJoinNextChargetTime.text = string.Format("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);
                    }
                    else
                    {
                        EXT_PvPJoinNextChargetTime.text = string.Format("{2:D2}:{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds, timeSpan.Hours);
                    }
                }
            }
        }
        #endregion
        #region PVP 종료시간 남은시간 UI Update (ProcessUpdateSeasonPvPEndTimeLeft)    
        /*
        * 진행 중
        * 결과대기 후 새 시즌 시작 전
        * 새 시즌 시작 후
        * */
        int ProcessUpdateSeasonPvPEndTimeLeft()
        {
            // Called by both OnUpdate and UpdateMyAreaInfo, so the stamina and season texts
            // refresh together.
            UpdatePvPChargetTime();
            Game.User.Information inform = IManager<UserManager>.Instance.Get<Game.User.Information>();
            DateTime curTime = SynchronizationTime.GetSysDate();
            TimeSpan span = inform.SeasonPvPEndTime - curTime;
            // The season is over; if the next season began after it ended and its start time has
            // passed, a refresh is reported once.
            if (span.Ticks <= 0)
            {
                //보상 수령창 없으므로 PVP 정보 갱신 한번만 보낸다. (다음 시즌 시작이 종료보다 이른 경우는 제외)
                if (inform.NextPvPSeasonStartTime >= inform.SeasonPvPEndTime
                    && curTime > inform.NextPvPSeasonStartTime && false == mbSendUpdatePvPInfo)
                {
                    // Setting the flag here means only the first caller to see the rollover gets
                    // 3, whether it is OnUpdate or UpdateMyAreaInfo; later calls get 2 until
                    // OnPvPInfo clears it.
                    mbSendUpdatePvPInfo = true;
                    return 3;
                }
                if (EXT_PvPResetTime)
                {
                    if (EXT_PvPLeftTimeBar)
                        EXT_PvPLeftTimeBar.value = 1.0f;
                    EXT_PvPResetTime.text = GameText.GetText(207);
                }
                // Between seasons the bar shows full, with text 207.
                return 2;
            }
            if (EXT_PvPLeftTimeBar)
            {
                // Table value 60 is read as minutes for the full span of the bar. The result
                // equals span over that total: with 10080 minutes and 2520 left, elapsed is 7560,
                // so per is 1 - 0.75 = 0.25.
                Game.Table.IntegerValue table = Manager.Get<IntegerValue>(60);
                TimeSpan maxEndTime = TimeSpan.FromMinutes((double)table.Value);
                double maxTotal = maxEndTime.TotalMinutes;
                maxEndTime = maxEndTime - span;
                double nowTotal = maxEndTime.TotalMinutes;
                float per = 1.0f - ((float)nowTotal / (float)maxTotal);
                if (EXT_PvPLeftTimeBar)
                    EXT_PvPLeftTimeBar.value = per;
            }
            string timeStr = string.Empty;
            // Text 266 shows days and hours when at least a day remains, 267 shows hours and
            // minutes, and 268 shows minutes and seconds under an hour.
            if (span.Days == 0)
            {
                if (span.Hours <= 0)
                {
                    timeStr = string.Format(GameText.GetText(268), span.Minutes, span.Seconds);
                }
                else
                {
                    timeStr = string.Format(GameText.GetText(267), span.Hours, span.Minutes);
                }
            }
            else
                timeStr = string.Format(GameText.GetText(266), span.Days, span.Hours);

            if (EXT_PvPResetTime)
            {
                EXT_PvPResetTime.text = timeStr;
            }
            return 1;
        }
        #endregion
        #region PVP 내 순위 정보 UI Update (UpdateMyRankInfo)    
        public void UpdateMyRankInfo()
        {
            int MyAccountID = SingleMonoBehaviour<Http>.Instance.AccountID;
            // Nothing changes when the player is missing from mMyRankingList, and the previous
            // list stays bound.
            RankingInfo rankInfo = PvPInformation.mMyRankingList.Find(a => a.AccountID == MyAccountID);

            if (rankInfo == null)
                return;
            Game.User.Information inform = IManager<UserManager>.Instance.Get<Game.User.Information>();
            // Rank and points are copied into the user info first, so UpdateMyAreaInfo shows the
            // values from this list.
            inform.PVPRank = rankInfo.PvpRank;
            inform.PVPPoint = rankInfo.PvpPoint;
            UpdateMyAreaInfo();
            UpdateRankingList(PvPInformation.mMyRankingList);
        }
        #endregion
        #region PVP 친구 순위 정보 UI Update & 변환 (FriendDataToRankingInfo, UpdateFriendRankInfo)  
        List<RankingInfo> FriendDataToRankingInfo(List<FriendData> frDataArray)
        {
            List<RankingInfo> infoArray = new List<RankingInfo>();
            for (int i = 0; i < frDataArray.Count; ++i)
            {
                FriendData fdata = frDataArray[i];
                // Friends with zero points are left out, and so is the player below.
                if (fdata.PvPPoint == 0) continue;
                RankingInfo data = new RankingInfo();
                data.AccountID = fdata.FriendID;
                // The rank of 1 is a placeholder; the loop after the sort replaces it.
                data.PvpRank = 1;
                data.PvpPoint = fdata.PvPPoint;
                data.NickName = fdata.NickName;
                data.DraderexIndex = fdata.DraderexIndex;
                infoArray.Add(data);
            }

            Information userinfo = IManager<UserManager>.Instance.Get<Information>();
            RankingInfo myinfo = new RankingInfo();
            myinfo.AccountID = SingleMonoBehaviour<Http>.Instance.AccountID;
            myinfo.PvpRank = 1;
            myinfo.PvpPoint = userinfo.PVPPoint;
            myinfo.NickName = userinfo.NickName;
            Game.User.Team team = IManager<UserManager>.Instance.Get<Game.User.Team>();
            // The player's portrait index comes from the leader of the selected common team, or 0
            // when there is no leader.
            DraderexItem item = team.GetLeader(eTeamUseType.TS_COMMON, team.GetSelectTeamIndex(eTeamUseType.TS_COMMON));
            int paternIndex = 0;
            if (null != item)
            {
                paternIndex = item.Data.Index;
            }
            myinfo.DraderexIndex = paternIndex;
            if (userinfo.PVPPoint > 0)
                infoArray.Add(myinfo);

            // The list is sorted by points, highest first. Ranks then follow position, so ties
            // still get distinct ranks: 500, 300 and 300 become ranks 1, 2 and 3.
            infoArray.Sort(delegate(RankingInfo l, RankingInfo r)
            {
                return r.PvpPoint.CompareTo(l.PvpPoint);
            });

            for (int i = 0; i < infoArray.Count; ++i)
            {
                infoArray[i].PvpRank = i + 1;
            }
            return infoArray;
        }
        public void UpdateFriendRankInfo()
        {
            Friend frScript = IManager<UserManager>.Instance.Get<Friend>();
            List<FriendData> fdataArray = frScript.FriendListArray;

            // The list is rebuilt from cached friend data on each call; no request is sent.
            List<RankingInfo> info = FriendDataToRankingInfo(fdataArray);

            UpdateRankingList(info);
        }
        #endregion
        #region PVP 상위 순위 정보 UI Update (UpdateTopRankInfo)  
        public void UpdateTopRankInfo()
        {
            //순위로 정렬
            PvPInformation.mRankingList.Sort(delegate(RankingInfo l, RankingInfo r)
            {
                return l.PvpRank.CompareTo(r.PvpRank);
            });

            UpdateRankingList(PvPInformation.mRankingList);

            // This overwrites the unshifted page number that the prev and next handlers write just
            // before.
            if (EXT_CurPageLabel)
                EXT_CurPageLabel.text = (mCurRankPage + 1).ToString();
        }
        #endregion
        #region PVP 상 하위 순위 정보 Click ... (OnClickTopRank, OnClickFriendRank, OnClickMyRank, OnClickPrvTopRankInfo, OnClickNextTopRankInfo, EndSeasonMesssage)    
        public void OnClickTopRank()
        {
            Game.User.Information inform = IManager<UserManager>.Instance.Get<Game.User.Information>();
            DateTime curTime = SynchronizationTime.GetSysDate();
            TimeSpan span = inform.SeasonPvPEndTime - curTime;
            // After the season ends, only an error with an empty callback is shown, and the tab
            // stays as it was.
            if (span.Ticks <= 0)
            {
                Action EndSeason = () =>
                {
                };
                MessageBox.ShowError(GameText.GetText(145), EndSeason);
                return;
            }
            SetTapButton(eViewRankType.VRT_TOP_RANK);
            UpdateTopRankInfo();
        }
        public void OnClickFriendRank()
        {
            // Result 1 shows the season-end message and 2 shows the cached friend list at once;
            // any other result changes nothing here.
            int result = PvPInformation.SendFriendInfo();
            if (result == 1)
                EndSeasonMesssage();
            else if (result == 2)
            {
                SetTapButton(eViewRankType.VRT_FRIEND_RANK);
                UpdateFriendRankInfo();
            }
        }
        public void OnClickMyRank()
        {
            Game.User.Information inform = IManager<UserManager>.Instance.Get<Game.User.Information>();
            DateTime curTime = SynchronizationTime.GetSysDate();
            TimeSpan span = inform.SeasonPvPEndTime - curTime;
            if (span.Ticks <= 0)
            {
                EndSeasonMesssage();
                return;
            }

            // A true result returns without redrawing; OnPvPMyRanking switches the tab when a
            // successful reply arrives.
            if (PvPInformation.SendMyPvPRankInfo())
                return;
            SetTapButton(eViewRankType.VRT_MY_RANK);
            UpdateMyRankInfo();
        }
        public void OnClickPrevTopRankInfo()
        {
            // Page 0 is the first page, so there is nothing before it.
            if (mCurRankPage <= 0)
            {
                return;
            }
            // The page index moves only on result 2; result 4 shows the season-end message, and
            // other results leave the page as it was.
            int result = PvPInformation.SendPvPRankInfo(mCurRankPage - 1, true);
            if (2 == result)
            {
                mCurRankPage--;
                if (EXT_CurPageLabel)
                    EXT_CurPageLabel.text = mCurRankPage.ToString();
                UpdateTopRankInfo();
            }
            else if (4 == result)
                EndSeasonMesssage();
        }
        public void OnClickNextTopRankInfo()
        {
            if (mCurRankPage >= mMaxRankPage - 1)
            {
                return;
            }

            PvPInformation logicPvpInfo = IManager<LogicManager>.Instance.Get<PvPInformation>();
            // No request is sent for a page PvPInformation says does not exist.
            if (logicPvpInfo.IsNextPageExistence(mCurRankPage + 1) == false)
            {
                return;
            }

            int result = PvPInformation.SendPvPRankInfo(mCurRankPage + 1, true);
            if (2 == result)
            {
                mCurRankPage++;
                if (EXT_CurPageLabel)
                    EXT_CurPageLabel.text = mCurRankPage.ToString();
                UpdateTopRankInfo();
            }
            else if (4 == result)
                EndSeasonMesssage();
        }
        void EndSeasonMesssage()
        {
            MessageBox.ShowError(GameText.GetText(145));
        }
        #endregion
        #region PVP MY 정보 UI Update (UpdateMyAreaInfo, OnClickDetailInfo, SendPvpBatchInfo)    
        public void UpdateMyAreaInfo()
        {
            Game.User.Information inform = IManager<UserManager>.Instance.Get<Game.User.Information>();
            // The labels below are each optional; only those that are assigned get updated.
            if (inform == null)
                return;
            if (EXT_RankLabel)
            {
                // A rank of -1 is shown as "-".
                if (inform.PVPRank == -1)
                    EXT_RankLabel.text = "-";
                else
                    EXT_RankLabel.text = inform.PVPRank.ToString();
            }

            if (EXT_WinPerLabel)
            {
                // With 3 wins and 1 loss this gives 75.00%. With no games the division gives NaN,
                // which is never shown because the branch below writes "0%".
                float rank = (float)inform.PvPWinCount / (float)(inform.PvPWinCount + inform.PvPLoseCount) * 100;
                if (inform.PvPWinCount + inform.PvPLoseCount == 0)
                    EXT_WinPerLabel.text = "0%";
                else
                    EXT_WinPerLabel.text = String.Format("{0:F2}%", rank);
            }

            if (EXT_WinCountLabel)
            {
                EXT_WinCountLabel.text = String.Format(GameText.GetText(615), inform.PvPWinCount);
            }

            if (EXT_LoseCountLabel)
            {
                EXT_LoseCountLabel.text = String.Format(GameText.GetText(616), inform.PvPLoseCount);
            }
            if (EXT_PvPointLabel)
            {
                EXT_PvPointLabel.text = inform.PVPPoint.ToString();
            }

            int staminaCount = inform.StaminaContainer.GetStaminaCount(E_StaminaType.PVP_STAMINA);
            int maxStaminaCount = inform.StaminaContainer.GetMaxStamina(E_StaminaType.PVP_STAMINA);
            if (EXT_PvPJoinEnableCount)
                EXT_PvPJoinEnableCount.text = string.Format("{0} / {1}", staminaCount, maxStaminaCount);

            // The return value is ignored here, but the call still refreshes the stamina timer and
            // the season bar and text.
            ProcessUpdateSeasonPvPEndTimeLeft();
        }
        void OnClickDetailInfo(int useraccountID)
        {
            LogicPvPMain logic = MyLoic as LogicPvPMain;
            //랭킹순위 검색
            if (logic.UpdateRefresh == true)
            {
                SendPvpBatchInfo(useraccountID);
                return;
            }

            PvpMatchUserInfo target = logic.OtherUserInfoList.Find(x => x.AccountID == useraccountID);

            // A cache miss requests the data; the reply comes back through OnPvPBatchInfo, which
            // calls this method again.
            if (target == null)
            {
                SendPvpBatchInfo(useraccountID);
            }
            else
            {
                LogicPvPOtherUserInfo.PushPvpOtherUserInfo(target);
            }
        }
        void SendPvpBatchInfo(int useraccountID)
        {
            LogicPvPMain logic = MyLoic as LogicPvPMain;
            // Clearing the flag before sending means that when the reply re-enters
            // OnClickDetailInfo it uses the cache instead of sending again.
            logic.UpdateRefresh = false;

            Share.Packet.CtoS.PvPBatchInfo msg = new Share.Packet.CtoS.PvPBatchInfo();
            msg.ViewAccountID = useraccountID;
            Http httpInst = SingleMonoBehaviour<Http>.Instance;
            httpInst.Send(msg);
        }
        #endregion
        #region Pvp 랭킹 내역 UI Update (UpdateRankingList, InitDataInfinite)    
        public void UpdateRankingList(List<RankingInfo> list)
        {
            // The list is stored by reference, so later in-place sorts of the same list change
            // what the rows show.
            m_currentRankingInfoList = list;
            InitDataInfinite();
        }
        protected override void InitDataInfinite()
        {
            // The friend and my-rank lists also scroll to the page offset here, since it is the
            // same for every view.
            ScrollView.DataNum = m_currentRankingInfoList.Count;
            ScrollView.ResetPosition(mCurRankPage * PvPInformation.mPageShowRankValue);
        }
        #endregion
    }

    public class GUIPvPOtherUserInfo : GameGUIIElement
    {
        public UILabel EXT_NickLabel;
        public UILabel EXT_LvLabel;
        public UILabel EXT_PvPRankLabel;
        public UILabel EXT_FormationLabel;
        public UITexture EXT_FormationTexture;

        /// <summary>
        /// Declared but not assigned in the code shown; Show reads the user from the logic instead.
        /// </summary>
        PvpMatchUserInfo mCurUserInfo;

        /// <summary>
        /// Five slot objects; slot i shows the i-th entry of ListDraderex.
        /// </summary>
        public GameObject[] mDraderexInfo = new GameObject[5];

        #region OnBegin
        public override void OnBegin()
        {
        }
        #endregion
        #region OnUpdate
        public override void OnUpdate()
        {
        }
        #endregion
        #region OnEnd  
        public override void OnEnd()
        {
        }
        #endregion
        #region OnShow     
        public override void Show()
        {
            LogicPvPOtherUserInfo Logic = MyLoic as LogicPvPOtherUserInfo;

            // With no user info the panel stays hidden, because base.Show is skipped.
            if (Logic.OtherUserInfo == null)
                return;
            UpdateUI(Logic.OtherUserInfo);
            base.Show();
        }
        #endregion
        //유저 및 디지몬 정보 보여주기
        void UpdateUI(PvpMatchUserInfo UserInfo)
        {
            if (EXT_NickLabel)
            {
                EXT_NickLabel.text = UserInfo.NickName;
            }

            if (EXT_LvLabel)
            {
                EXT_LvLabel.text = string.Format("{0}", UserInfo.UserRank);
            }

            if (EXT_PvPRankLabel)
            {
                EXT_PvPRankLabel.text = string.Format("{0}", UserInfo.PvpRank);
            }

            if (EXT_FormationLabel)
            {
                TeamBatch batch = Manager.Get<TeamBatch>(UserInfo.FormationType);
                // An unknown formation type falls back to TeamBatch 0 for the label.
                if (batch == null)
                {
                    batch = Manager.Get<TeamBatch>(0);
                    EXT_FormationLabel.text = GameText.GetText(batch.NameStringIndex);
                }
                else
                    EXT_FormationLabel.text = GameText.GetText(batch.NameStringIndex);
            }

            string iconpath = "Data/GUI/Icon/Common/formation1.mat";
            // Formation types 0 to 3 each map to an icon; any other type keeps the first icon.
            switch (UserInfo.FormationType)
            {
                case 0:
                    iconpath = "Data/GUI/Icon/Common/formation1.mat";
                    break;
                case 1:
                    iconpath = "Data/GUI/Icon/Common/formation2.mat";
                    break;
                case 2:
                    iconpath = "Data/GUI/Icon/Common/formation3.mat";
                    break;
                case 3:
                    iconpath = "Data/GUI/Icon/Common/formation4.mat";
                    break;
            }
            Material mat = IconResource.CreateIconMaterial(iconpath);
            if (EXT_FormationTexture)
            {
                // The texture is cleared so the material's own texture is drawn.
                EXT_FormationTexture.mainTexture = null;
                EXT_FormationTexture.material = mat;
            }

            // All slots are cleared first, so empty slots do not keep the previous user's team.
            ResetDraderexInfo();
            for (int i = 0; i < UserInfo.ListDraderex.Count; ++i)
            {
                Share.Packet.Draderex draderex = UserInfo.ListDraderex[i];
                if (draderex == null) //빈 슬롯은 NULL로 온다
                    continue;

                GUIPvPOtherDraderexInfo PatternInfo = mDraderexInfo[i].GetComponent<GUIPvPOtherDraderexInfo>();
                // A slot without the component ends the loop, and later slots stay cleared.
                if (null == PatternInfo)
                    return;
                // Only the slot that matches LeaderSlotIndex is marked as leader.
                if (i == UserInfo.LeaderSlotIndex)
                {
                    PatternInfo.SetInfo(draderex.DraderexIndex, draderex.Level, true);
                }
                else
                {
                    PatternInfo.SetInfo(draderex.DraderexIndex, draderex.Level, false);
                }
            }

        }
        //5개 정보 초기화
        void ResetDraderexInfo()
        {
            if (mDraderexInfo == null)
                return;
            // Stops at the first slot without the component and leaves the later ones uncleared.
            for (int i = 0; i < mDraderexInfo.Length; i++)
            {
                GUIPvPOtherDraderexInfo PatternInfo = mDraderexInfo[i].GetComponent<GUIPvPOtherDraderexInfo>();
                if (null == PatternInfo)
                    return;
                PatternInfo.ClearInfo();
            }
        }
        public override void Hide()
        {
            // Hiding the panel pops its logic, so the panel closes instead of staying behind.
            IManager<LogicManager>.Instance.PopGameLogic();   //UI 보호
        }

    }
}

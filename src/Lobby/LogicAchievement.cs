/*
 * Drives the lobby achievement screen: OnBegin fetches the achievement GUI element, fills its list
 * for the selected tab and shows the first tab, and the HTTP handlers registered in the
 * constructor refresh that list and the per-tab marks when achievement info or completion
 * responses arrive. The tab state held by the GUI decides which user achievement category is
 * listed. A separate coroutine rebuilds the user's achievement list from the achievement table,
 * pairing each row with a package row looked up by group id through a lazily filled cache. A
 * successful completion raises a flag so that ending or leaving the screen through OnEnd requests
 * the mail list once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Game.User;
using Game.Table;
using Game.GUI;
using Game.Effect;
using Game.Sound;
using Game.Network;
using Game.Battle;

using Share;
using Share.Packet;
using ErrorCode = Share.E_ErrorCode;
using E_AchTerm_Tab = Game.Lobby.E_AchTermSub_Tab;

namespace Game.Lobby
{
    public class LogicAchievement : GameLogicIElement
    {
        /// <summary>
        /// Set only by a successful completion response and cleared by OnBegin and SendMailPacket,
        /// so each raise produces at most one mail list request.
        /// </summary>
        bool m_mailUpdate;

        GUIAchievement m_uiAchievement;

        /// <summary>
        /// Cache of package table rows, filled on the first FindPackList call while it is empty and
        /// not cleared here; if the table holds no package rows, every call repeats the full scan.
        /// </summary>
        List<Package> m_Packlist = new List<Package>();

        /// <summary>
        /// Last category passed to OnUpdate(int); RefreshCategory replays it.
        /// </summary>
        int m_currentCategory;

        /// <summary>
        /// Handlers are registered per instance on the shared Http singleton and removed in the
        /// finalizer with the same routes and delegates.
        /// </summary>
        public LogicAchievement()
        {
            var http = TORROVEL.SingleMonoBehaviour<Http>.Instance;
            http.AddReceiveForUI<Share.Packet.StoC.AchievementInfo>("/User/AchievementInfo", OnAchievementInfo);
            http.AddReceiveForUI<Share.Packet.StoC.AchievementComplete>("/Achievement/Complete", OnAchievementComplete);

            MyLogicState = LogicState.Achievement;
        }

        /// <summary>
        /// Runs only when the garbage collector collects this instance, so the handlers stay
        /// registered on Http until then.
        /// </summary>
        ~LogicAchievement()
        {
            var http = TORROVEL.SingleMonoBehaviour<Http>.Instance;
            http.RemoveReceiveForUI("/User/AchievementInfo", OnAchievementInfo);
            http.RemoveReceiveForUI("/Achievement/Complete", OnAchievementComplete);
        }

        /// <summary>
        /// Reads the last packet stored for the route; a missing packet or any error code leaves
        /// the displayed list unchanged.
        /// </summary>
        void OnAchievementInfo()
        {
            var httpReceive = TORROVEL.SingleMonoBehaviour<Http>.Instance.GetReceivePakcet<Share.Packet.StoC.AchievementInfo>("/User/AchievementInfo");
            if (httpReceive == null || httpReceive.ErrorCode != ErrorCode.NONE)
                return;

            UIAchListSetting();
        }

        /// <summary>
        /// On an error code the list is still rebuilt from current user data but the marks and the
        /// mail flag are left alone; on success marks are recomputed first, then the list, then the
        /// mail flag is raised.
        /// </summary>
        void OnAchievementComplete()
        {
            var httpReceive = TORROVEL.SingleMonoBehaviour<Http>.Instance.GetReceivePakcet<Share.Packet.StoC.AchievementComplete>("/Achievement/Complete");
            if (httpReceive == null)
                return;

            if (httpReceive.ErrorCode != ErrorCode.NONE)
            {
                UIAchListSetting();
                return;
            }

            CheckExcMainTab();
            UIAchListSetting();

            m_mailUpdate = true;
        }

        /// <summary>
        /// Maps the GUI tab state to a category; for example main tab ACHMAIN_TERM with term sub
        /// tab ACHTERM_WEEK yields ACHCATEGORY_WEEK, and any main tab other than social or term
        /// falls through to ACHCATEGORY_STEP.
        /// </summary>
        Game.User.E_Ach_Category GetCategory()
        {
            Game.User.E_Ach_Category nCategory = Game.User.E_Ach_Category.ACHCATEGORY_ADV;
            if (m_uiAchievement.AchTab_MainState == E_AchMain_Tab.ACHMAIN_SOCIAL)
            {
                if (m_uiAchievement.AchTab_SubState == E_AchSub_Tab.SCHSUB_ADVENTURE)
                    nCategory = Game.User.E_Ach_Category.ACHCATEGORY_ADV;
                else if (m_uiAchievement.AchTab_SubState == E_AchSub_Tab.SCHSUB_DRADEREX)
                    nCategory = Game.User.E_Ach_Category.ACHCATEGORY_DRADEREX;
                else
                    nCategory = Game.User.E_Ach_Category.ACHCATEGORY_SOCIAL;
            }
            else if (m_uiAchievement.AchTab_MainState == E_AchMain_Tab.ACHMAIN_TERM)
            {
                if (m_uiAchievement.AchTab_TermSubState == E_AchTerm_Tab.ACHTERM_DAY)
                    nCategory = Game.User.E_Ach_Category.ACHCATEGORY_DAY;
                else
                    nCategory = Game.User.E_Ach_Category.ACHCATEGORY_WEEK;
            }
            else
                nCategory = Game.User.E_Ach_Category.ACHCATEGORY_STEP;

            return nCategory;
        }


        public void UIAchListSetting()
        {
            // Does nothing until OnBegin has obtained the GUI element.
            if (m_uiAchievement == null)
                return;

            //카테고리별 리스트 분류
            Game.User.E_Ach_Category nCategory = GetCategory();
            UserManager Li_user = IManager<UserManager>.Instance;
            Game.User.Achievement Li_achievenment = Li_user.GetAchievement();
            m_uiAchievement.AchListUpdate(Li_achievenment.GetAchList(nCategory));
        }

        public void RemoveFromAchList(int nIndex)
        {
        }

        //사이드 탭
        //탭 새로고침
        public void CheckExcMainTab()
        {
            if (m_uiAchievement == null)
                return;

            // Every mark is cleared first so categories with nothing to show end up unmarked; each
            // check below then sets a sub-tab mark only when its main tab is the one showing, but
            // sets the main-tab mark regardless.
            m_uiAchievement.ResetExc();

            UserManager Li_user = IManager<UserManager>.Instance;
            Game.User.Achievement Li_achievenment = Li_user.GetAchievement();

            //사이드탭 일반업적
            if (Li_achievenment.CheckExcMarkList(Game.User.E_Ach_Category.ACHCATEGORY_ADV)){ //일반 확인
                // 모험사이드탭
                if (m_uiAchievement.AchTab_MainState == E_AchMain_Tab.ACHMAIN_SOCIAL)
                    m_uiAchievement.refreshExc((int)E_AchSub_Tab.SCHSUB_ADVENTURE);
                // 메인탭(사이드)
                m_uiAchievement.refreshMainExc((int)E_AchMain_Tab.ACHMAIN_SOCIAL);
            }

            //사이드탭 디지몬업적
            if (Li_achievenment.CheckExcMarkList(Game.User.E_Ach_Category.ACHCATEGORY_DRADEREX)){ //디지몬
                // 디지몬사이드탭
                if (m_uiAchievement.AchTab_MainState == E_AchMain_Tab.ACHMAIN_SOCIAL)
                    m_uiAchievement.refreshExc((int)E_AchSub_Tab.SCHSUB_DRADEREX);
                // 메인탭(사이드)
                m_uiAchievement.refreshMainExc((int)E_AchMain_Tab.ACHMAIN_SOCIAL);
            }

            //소셜사이드탭
            if (Li_achievenment.CheckExcMarkList(Game.User.E_Ach_Category.ACHCATEGORY_SOCIAL)) { //소셜
                // 소셜사이드탭
                if (m_uiAchievement.AchTab_MainState == E_AchMain_Tab.ACHMAIN_SOCIAL)
                    m_uiAchievement.refreshExc((int)E_AchSub_Tab.SCHSUB_SOCIAL);
                // 메인탭(사이드)
                m_uiAchievement.refreshMainExc((int)E_AchMain_Tab.ACHMAIN_SOCIAL);
            }

            //데일리업적
            if (Li_achievenment.CheckExcMarkList(Game.User.E_Ach_Category.ACHCATEGORY_DAY)){ //데일리
                // 데일리탭
                if (m_uiAchievement.AchTab_MainState == E_AchMain_Tab.ACHMAIN_TERM)
                    m_uiAchievement.refreshExc((int)E_AchTerm_Tab.ACHTERM_DAY);
                // 메인탭(기한)
                m_uiAchievement.refreshMainExc((int)E_AchMain_Tab.ACHMAIN_TERM);
            }

            //위클리업적
            if (Li_achievenment.CheckExcMarkList(Game.User.E_Ach_Category.ACHCATEGORY_WEEK))
            { //위클리
                // 위클리탭
                if (m_uiAchievement.AchTab_MainState == E_AchMain_Tab.ACHMAIN_TERM)
                    m_uiAchievement.refreshExc((int)E_AchTerm_Tab.ACHTERM_WEEK);
                // 메인탭(기한)
                m_uiAchievement.refreshMainExc((int)E_AchMain_Tab.ACHMAIN_TERM);
            }

            //단계업적
            if (Li_achievenment.CheckExcMarkList(Game.User.E_Ach_Category.ACHCATEGORY_STEP)) { //단계
                // 단계탭
                if (m_uiAchievement.AchTab_MainState == E_AchMain_Tab.ACHMAIN_STEP)
                    m_uiAchievement.refreshExc((int)E_AchMain_Tab.ACHMAIN_STEP);
                // 메인탭(단계)
                m_uiAchievement.refreshMainExc((int)E_AchMain_Tab.ACHMAIN_STEP);
            }
        }

        //탭 분류
        public void Showtab(int nMainIndex, int nSubIndex)
        {
            // Unlike UIAchListSetting, the category is chosen from the passed indices rather than
            // the GUI's stored state, with the same fallbacks: unknown social sub indices list
            // social, unknown term sub indices list week, unknown main indices list step.
            if (m_uiAchievement == null)
                return;

            m_uiAchievement.Showtab(nMainIndex, nSubIndex);
            UserManager Li_user = IManager<UserManager>.Instance;
            Game.User.Achievement Li_achievenment = Li_user.GetAchievement();

            //메인업적
            if (nMainIndex == (int)E_AchMain_Tab.ACHMAIN_SOCIAL)
            {
                //모험
                if (nSubIndex == (int)E_AchSub_Tab.SCHSUB_ADVENTURE)
                    m_uiAchievement.AchListUpdate(Li_achievenment.GetAchList(Game.User.E_Ach_Category.ACHCATEGORY_ADV));
                //디지몬
                else if (nSubIndex == (int)E_AchSub_Tab.SCHSUB_DRADEREX)
                    m_uiAchievement.AchListUpdate(Li_achievenment.GetAchList(Game.User.E_Ach_Category.ACHCATEGORY_DRADEREX));
                //소셜
                else
                    m_uiAchievement.AchListUpdate(Li_achievenment.GetAchList(Game.User.E_Ach_Category.ACHCATEGORY_SOCIAL));
            }
            //기한
            else if (nMainIndex == (int)E_AchMain_Tab.ACHMAIN_TERM)
            {
                //데일리
                if (nSubIndex == (int)E_AchTerm_Tab.ACHTERM_DAY)
                    m_uiAchievement.AchListUpdate(Li_achievenment.GetAchList(Game.User.E_Ach_Category.ACHCATEGORY_DAY));
                //주간
                else
                    m_uiAchievement.AchListUpdate(Li_achievenment.GetAchList(Game.User.E_Ach_Category.ACHCATEGORY_WEEK));
            }
            //단계
            else
                m_uiAchievement.AchListUpdate(Li_achievenment.GetAchList(Game.User.E_Ach_Category.ACHCATEGORY_STEP));

            // Marks are recomputed after switching because the sub-tab marks depend on which main
            // tab is now showing.
            CheckExcMainTab();
        }

        public override void OnBegin()
        {
            m_uiAchievement = this.GetGUIElement<Game.Lobby.GUIAchievement>(-1, string.Empty);
            // The list is first filled from the GUI's existing tab state, then Showtab(0, 0)
            // switches to the first indices and fills it again.
            UIAchListSetting();
            Showtab(0, 0);
            // Cleared last so a completion from an earlier visit does not trigger a mail request
            // when this visit ends.
            m_mailUpdate = false;
        }
        public override void OnUpdate()
        {
        }
        public override void OnEnd()
        {
            // The GUI element is removed before the pending mail request, if any, is sent.
            RemoveGUIElement();
            SendMailPacket();
        }

        /// <summary>
        /// Returns the first cached package whose GroupId matches, by linear search, or null when
        /// none does.
        /// </summary>
        public Package FindPackList(int groupId)
        {
            //아이템의 갯수가 너무 많고 빈번하게 호출하게 되어서 이 방식으로 아카이브 처리
            if(0 == m_Packlist.Count)
            {
                int max = Table.Manager.Count<Package>();
                var rTable = Table.Manager.GetTable<Package>();

                foreach (KeyValuePair<long, ITableItem> item in rTable.Elements)
                {
                    Table.Package pack = item.Value as Table.Package;
                    // Rows that are not Package items are skipped and never cached.
                    if (pack == null) continue;

                    m_Packlist.Add(pack);
                }

            }

            for(int i=0; i<m_Packlist.Count; ++i)
            {
                if (m_Packlist[i].GroupId == groupId)
                    return m_Packlist[i];

            }

            return null;
        }

        //업적 부르기
        public void InitAchievement()
        {
            // Stopping by name before starting keeps only one rebuild running; a second call
            // restarts from an emptied list.
            StopCoroutine("SetAchievement");
            StartCoroutine("SetAchievement");
        }

        IEnumerator SetAchievement()
        {
            UserManager Li_user = IManager<UserManager>.Instance;
            Game.User.Achievement Li_achievenment = Li_user.GetAchievement();
            //리스트 초기화
            Li_achievenment.ClearAchList();

            //업적 테이블에서 받아오는 값은 한번만 처리한다.
            int nDataCount = Table.Manager.Count<Table.Achievement>();
            Table.Table AchieveTable = Table.Manager.GetTable<Table.Achievement>();
            int nCount = 0;
            //업적 데이터 만들기
            foreach (KeyValuePair<long, Table.ITableItem> item in AchieveTable.Elements)
            {
                Table.Achievement Data = item.Value as Table.Achievement;
                // 성능향상을 위해 기존 방식대신 Archive 처리
                var pack = FindPackList(Data.PackageGroupID);
                // Achievements whose package group has no package row are left out of the user
                // list entirely.
                if (pack == null)
                    continue;

                // 업적 최대값과 업적 조건
                Game.User.E_MaxCount_table nVal = Li_achievenment.parsingMaxCountValue(Data.Type);
                // Example: a VALUE2 type with Value01 = 5 and Value02 = 10 gives condition 5 and
                // max 10; VALUE1 gives max Value01 with condition -1; any other result leaves max
                // 0 and condition -1.
                int nMaxCount = 0;
                int nCondition = -1; //-1 정보가 안넘어왔으니 업적발생을 하지말아준다.
                if (nVal == Game.User.E_MaxCount_table.MAXCOUNT_VALUE1)
                {
                    nMaxCount = Data.Value01;
                }
                else if (nVal == Game.User.E_MaxCount_table.MAXCOUNT_VALUE2)
                {
                    nCondition = Data.Value01;
                    nMaxCount = Data.Value02;
                }

                else if (nVal == Game.User.E_MaxCount_table.MAXCOUNT_VALUE3)
                {
                    nMaxCount = Data.Value03;
                }

                //업적 리스트에 포장된 업적데이터를 입력함
                Li_achievenment.AddAchList(AchievementData.CreateAchievementData(Data.Index, Data.Category, Data.PackageGroupID, Data.Type, pack.ProductsType, pack.ProductsId,
                    pack.Value, nMaxCount, nCondition, 0, Data.Require, GameText.GetText(Data.NameStringIndex), GameText.GetText(Data.DescStringIndex), Data.IconPath));

                // After the 101st row nCount passes 100, resets to 0 and the coroutine yields a
                // frame, so the list fills over several frames and is partial in between.
                nCount++;
                if (100 < nCount)
                {
                    nCount = 0;
                    yield return null;
                }
            }
        }

        /// <summary>
        /// Removes the GUI element without sending the pending mail request, unlike OnEnd.
        /// </summary>
        public void Hide()
        {
            RemoveGUIElement();
        }

        void SendMailPacket()
        {
            if (!m_mailUpdate)
                return;

            // The flag is cleared before sending so a repeated call sends nothing.
            m_mailUpdate = false;
            TORROVEL.SingleMonoBehaviour<Game.Network.Http>.Instance.SendPacket<Share.Packet.CtoS.MailList>();
        }

        /// <summary>
        /// Ignores index and only replays the last category through RefreshCategory.
        /// </summary>
        public void Complete(int index)//완료처리
        {
            RefreshCategory();
        }

        public void OnUpdate(int category)
        {
            m_currentCategory = category;

            // The Unity object boolean check also treats a destroyed GUI element as absent, so
            // Reposition is skipped after removal.
            if(m_uiAchievement) m_uiAchievement.Reposition();
        }

        public void RefreshCategory()
        {
            OnUpdate(m_currentCategory);
        }

        void AddProgress(int category)
        {
        }
    }
}

/*
 * Runs the collection book screen, keeping the user's shared CollectInfo in step with the unit
 * table and the in-game results. On the first OnBegin, while IsLogin is false, it fills the list
 * from the unit table and asks the server for collection data. On later visits it applies the
 * in-game collected indices instead. It then updates the main lobby's collection icon, and
 * SelectTab shows the entries whose EvGrade matches the chosen tab.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

using Game.Effect;
using Game.GUI;
using Game.Sound;
using Game.Table;
using Manager = Game.Table.Manager;

using Game.User;
using Game.Network;

using Share.Packet;
using UnityEngine.SocialPlatforms;
using Game.Server;
using Share;

using Game.Localization;
using Game.Option;


namespace Game.Lobby
{
    public class LogicCollectionBook : GameLogicIElement
    {
        GUICollectionBook m_uiCollectionBook;

        /// <summary>
        /// Comes from UserManager, so its IsLogin flag and lists carry over between visits to this
        /// screen.
        /// </summary>
        CollectInfo m_CollectInfo;

        public int SelectTabIndex { get { return m_selectTab; } private set { m_selectTab = value; } }
        /// <summary>
        /// OnBegin passes this value to SelectTab, so the last chosen tab is shown again when this
        /// logic begins.
        /// </summary>
        public int m_selectTab;

        public LogicCollectionBook()
        {
            MyLogicState = LogicState.CollectionBook;
        }

        // ?? : 게임인게임으로 획득한 정보의 개수만큼 반복하여 GUI를 갱신한다. ??
        public void AddIngameList()
        {
            List<InGameCollect> ingameList = m_CollectInfo.GetIngameCollectList();
            if (0 >= ingameList.Count)
                return;

            // Each index goes through CompareCollection, which may update the GUI entry for that
            // unit.
            for (int i = 0; i < ingameList.Count; i++)
            {
                CompareCollection(ingameList[i].index);
            }

            // Clearing the shared list stops the same in-game results from being applied again on
            // the next visit.
            ingameList.Clear();
        }

        public override void OnBegin()
        {
            m_uiCollectionBook = this.GetGUIElement<GUICollectionBook>(-1, string.Empty);

            m_CollectInfo = IManager<UserManager>.Instance.GetCollectInfo();

            // #1. 로그인 시 초기화하여 CollectBook Data를 테이블에서 읽어와 Setting만 해주면 초기화가 됨
            //     이후부터는 서버의 콜렉트 정보와 비교하여 업데이트
            if (false == m_CollectInfo.IsLogin)
            {
                // The flag is set after SetList, so the table fill runs once and later visits take
                // the AddIngameList branch.
                SetList();
                m_CollectInfo.IsLogin = true;
            }
            //# 게임화면에서 얻은 정보는 데이터를 갱신해준다.
            else
            {
                AddIngameList();
            }

            // A current count of zero leaves the lobby icon unchanged; otherwise it gets the
            // current and maximum counts.
            if (0 != m_CollectInfo.CurrentCollection)
            {
                LogicMainLobby lobby = IManager<LogicManager>.Instance.Get2<LogicMainLobby>();
                lobby.SetIconState((int)Share.E_ContentsState.E_MID_COLLECTION, m_CollectInfo.CurrentCollection, m_CollectInfo.MaxCollection);
            }

            SelectTab(SelectTabIndex);
        }

        //# 컬렉션북 테이블 의 정보로 처음으로 셋팅해준다.
        private void SetList()
        {
            var unitTable = Manager.GetTable<Unit>();

            int nMaxCount = 0;
            foreach (KeyValuePair<long, ITableItem> item in unitTable.Elements)
            {
                Table.Unit unit = item.Value as Table.Unit;
                // Units already in the list and units that are not TeamsetAble are skipped, so
                // nMaxCount counts only the entries added in this pass.
                if (m_CollectInfo.ContainCollect(unit.Index) || !unit.TeamsetAble)
                    continue;

                m_CollectInfo.AddCollectList(CollectIconInfo.CreateData(unit.Index, false));
                nMaxCount++;
            }

            m_CollectInfo.MaxCollection = nMaxCount;

            // The server request is sent only after the local list is built with every entry set
            // to false.
            TORROVEL.SingleMonoBehaviour<Http>.Instance.Send(new Share.Packet.CtoS.CollectionInfo(), true, null);
        }

        // ?? :  서버에 요청해서 받은 컬렉션 정보와 비교하여 갱신할 것이 있으면 갱신해준다. ??
        private void CompareCollection(int nIndex)
        {
            // Zero and negative indices are ignored.
            if (nIndex <= 0)
                return;

            if (m_CollectInfo.CompareCollection(nIndex) && null != m_uiCollectionBook)
            {
                // The indexer assumes nIndex is a key of CollectList.
                m_uiCollectionBook.ChangeInfo(m_CollectInfo.CollectList[nIndex]);
            }
        }

        public override void OnUpdate()
        {
        }

        public override void OnEnd()
        {
            RemoveGUIElement();
        }

        public void Hide()
        {
            m_uiCollectionBook.Hide();
        }

        public void SelectTab(int nIndex)
        {
            SelectTabIndex = nIndex;

            m_uiCollectionBook.AddCollectList(GetListByEVGrade(nIndex));
            m_uiCollectionBook.SelectTab(nIndex);
        }

        List<CollectIconInfo> GetListByEVGrade(int nTab)
        {
            List<CollectIconInfo> list = new List<CollectIconInfo>();
            foreach (KeyValuePair<int, CollectIconInfo> item in m_CollectInfo.CollectList)
            {
                Table.Unit unit = Table.Manager.Get<Table.Unit>(item.Key);
                if (null == unit)
                    continue;

                // Tabs are zero-based and grades start at one, so tab 0 shows grade 1 and tab 2
                // shows grade 3. Keys with no table row are skipped.
                if ((int)unit.EvGrade == nTab + 1)
                    list.Add(item.Value); 
            }

            return list;
        }
    }
}

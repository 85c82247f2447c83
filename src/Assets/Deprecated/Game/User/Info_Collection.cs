/*
 * Builds and tracks a collection book of units, grouped and split into pages of at most six
 * groups. OnRegist fills a reward handler per E_Type. CreateCollection walks every
 * Game.Table.Collection row and builds three shared indexes: one entry per unit Type, the groups
 * for each Type, and the groups on each page. AddCollection records collected Types, and
 * SettingCollection then flags those entries and recounts complete groups. SettingCollection only
 * has entries to flag after CreateCollection has run.
 */
using UnityEngine;
using System.Collections.Generic;
using TORROVEL;
using Share;
using Share.Packet;
using Share.Packet.CtoS;
using Game.Network;
using Game.Table;
using Game.Lobby;

namespace Game.User
{
    // 도감 정보
    public class Collection : IContents
    {
        /// <summary>
        /// Number of groups placed on one page before CreateCollection moves on to the next page
        /// number.
        /// </summary>
        private const int PAGE_GROUP_MAX = 6;

        private int m_completeGroupCount;
        private List<int> m_draderexCollectedList = new List<int>();
        private List<int> m_completeRewardList = new List<int>();
        /// <summary>
        /// Keyed by unit Type. Each Type has one CollectionDraderex, and every group listing a unit
        /// of that Type holds the same object, so flagging it once in SettingCollection is seen by
        /// all of those groups.
        /// </summary>
        private Dictionary<int, CollectionDraderex> m_draderexCollection = new Dictionary<int, CollectionDraderex>();
        /// <summary>
        /// Maps a unit Type to the groups that contain it. A group is added once per matching unit,
        /// so it appears twice here if it lists two units of the same Type.
        /// </summary>
        private Dictionary<int, List<CollectionGroup>> m_typeToGroup = new Dictionary<int, List<CollectionGroup>>();
        /// <summary>
        /// Page numbers start at 1. Each list holds up to PAGE_GROUP_MAX groups in table iteration
        /// order.
        /// </summary>
        private Dictionary<int, List<CollectionGroup>> m_pageGroup = new Dictionary<int, List<CollectionGroup>>();
        private Dictionary<E_Type, ICollectionReward> m_rewardList = new Dictionary<E_Type, ICollectionReward>();

        public Collection()
        {
        }

        public override void OnRegist()
        {
            // Dictionary.Add throws on a duplicate key, so OnRegist can fill a given instance only
            // once.
            m_rewardList.Add(E_Type.MONEY, new MoneyReward());
            m_rewardList.Add(E_Type.EGG, new EggReward());
            m_rewardList.Add(E_Type.CARAT, new CaratReward());
            m_rewardList.Add(E_Type.STAGESTAMINA, new StageStaminaReward());
        }

        public override void OnFixedUpdate()
        {

        }

        public List<int> DraderexCollectedList
        {
            get { return m_draderexCollectedList; }
        }

        public int CompleteGroupCount
        {
            get { return m_completeGroupCount; }
        }

        public List<int> CompleteRewardList
        {
            get { return m_completeRewardList; }
        }

        public Dictionary<int, CollectionDraderex> DraderexCollection
        {
            get { return m_draderexCollection; }
        }

        public Dictionary<int, List<CollectionGroup>> TypeToGroup
        {
            get { return m_typeToGroup; }
        }

        public Dictionary<int, List<CollectionGroup>> PageGroup
        {
            get { return m_pageGroup; }
        }

        public Dictionary<E_Type, ICollectionReward> RewardList
        {
            get { return m_rewardList; }
        }

        public void AddCollection(int type)
        {
            // Stores only the Type. The matching IsCollection flag is set later, when
            // SettingCollection runs.
            m_draderexCollectedList.Add(type);
        }

        public void IncreaseCompleteGroupCount()
        {
            m_completeGroupCount++;
        }

        public void CreateCollection()
        {
            int page = 1;
            int pageGroupMax = 1;

            if (!m_pageGroup.ContainsKey(page))
            {
                m_pageGroup.Add(page, new List<CollectionGroup>());
            }

           System.Action<Game.Table.Collection> action = (Game.Table.Collection collection) =>
            {
                // pageGroupMax counts the slot for the next group. Groups 1 to 6 land on page 1
                // (slots 1 to 6). For the 7th group the slot is 7, which is above 6, so it resets
                // to 1 and page becomes 2.
                if ((pageGroupMax) > PAGE_GROUP_MAX)
                {
                    pageGroupMax = 1;
                    page++;

                    if (!m_pageGroup.ContainsKey(page))
                    {
                        m_pageGroup.Add(page, new List<CollectionGroup>());
                    }
                }

                CollectionGroup group = new CollectionGroup(collection, page);

                for (int i = 0; i < collection.CollectionCount; i++)
                {
                    // A table index that resolves to no Unit is skipped, so the group can hold
                    // fewer members than CollectionCount.
                    Unit unit = Manager.Get<Unit>(collection.CollectionsIndexs[i]);

                    if (unit == null)
                    {
                        continue;
                    }

                    if (!m_draderexCollection.ContainsKey(unit.Type))
                    {
                        // The first unit seen for a Type supplies the index stored in that shared
                        // entry.
                        m_draderexCollection.Add(unit.Type, new CollectionDraderex(unit.Index));
                    }

                    group.AddCollection(m_draderexCollection[unit.Type]);

                    if (!m_typeToGroup.ContainsKey(unit.Type))
                    {
                        m_typeToGroup.Add(unit.Type, new List<CollectionGroup>());
                    }

                    m_typeToGroup[unit.Type].Add(group);
                }

                // The group is added to its page even if all of its units were skipped.
                m_pageGroup[page].Add(group);
                pageGroupMax++;
            };

            Manager.Foreach<Game.Table.Collection>(action);
        }

        public void SettingCollection()
        {
            foreach (int type in m_draderexCollectedList)
            {
                // Collected Types that no table group mentions have no entry and are ignored.
                if (!m_draderexCollection.ContainsKey(type))
                {
                    continue;
                }

                m_draderexCollection[type].IsCollection = true;
            }

            // Resetting first makes repeated calls recount from scratch instead of adding to the
            // previous total.
            m_completeGroupCount = 0;

            foreach (var kv in m_pageGroup)
            {
                foreach (CollectionGroup group in kv.Value)
                {
                    if (group.IsCollectionComplete())
                    {
                        IncreaseCompleteGroupCount();
                    }
                }
            }            
        }
    }
}

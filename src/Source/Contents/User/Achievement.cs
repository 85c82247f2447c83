/*
 * Tracks the player's active achievements in a dictionary keyed by achievement index, built from
 * the Achievement and Package tables and kept in step with server packets. CheckAchievementInfo
 * seeds the list once with the root of each achievement chain, and the same pass links each
 * prerequisite row to its follower through NextIndex. A server update either refreshes an existing
 * entry or replaces an earlier chain member with the reported one. It then forwards the progress
 * to GooglePlayServices and, on completion, swaps the finished entry for its successor. Target
 * counts come from table value columns chosen by achievement type, and reward data comes from a
 * lazily built package-per-group map.
 */
using Game.UI;
using Game.Table;
using static GooglePlayServices;
using Hive;
using Share;
using Share.Const;
using Share.Network;
using Share.Packet;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace Game.User
{
    public struct InGameAchieve
    {
        public InGameAchieve(int condition, int count, E_AchieveType type)
        {
            Condition = condition; Count = count; Type = type;
        }
        public int Condition;
        public int Count;
        public E_AchieveType Type;
    }

    public class Achievement : IContents
    {
        private Dictionary<int, AchievementData> m_AchList = new Dictionary<int, AchievementData>();
        public int AchCount { get { return m_AchList.Count;  } }
        public Dictionary<int, AchievementData> AchList { get { return m_AchList;  } }

        public bool IsStart;
        public bool IsShow;
        public bool IsFirstReceive;

        

        /// <summary>
        /// Set by CheckAchievementInfo and cleared at the end of InitTableData, so the table scan
        /// runs at most once per request.
        /// </summary>
        private bool m_initdataPlay;
        private int m_initCount;
        private Dictionary<int, Table.Package> m_descpacklist = null;

        public void ClearAchList()
        {
            m_AchList.Clear();
        }

        /// <summary>
        /// Uses Dictionary.Add, so adding an AchIndex that is already listed throws instead of
        /// replacing the entry.
        /// </summary>
        public void AddAchList(AchievementData data)
        {
            m_AchList.Add(data.AchIndex, data);
        }

        /// <summary>
        /// Returns the removed entry's category, or default(E_Ach_Category) when the index is
        /// absent, so the result alone cannot tell a missing index from an entry of the default
        /// category.
        /// </summary>
        public E_Ach_Category RemoveFromAchList(int nIndex)
        {
            if (m_AchList.ContainsKey(nIndex) == true)
            {
                E_Ach_Category category = (E_Ach_Category)m_AchList[nIndex].Categoty;
                m_AchList.Remove(nIndex);
                return category;
            }

            return default(E_Ach_Category);
        }

        public void CompareCurrentValue(int nIndex, int nCurrent)
        {
            if (m_AchList.ContainsKey(nIndex) == true)
            {
                m_AchList[nIndex].CurrentCount = nCurrent;
            }
        }

        public void CompleteAchList(int nIndex)
        {
            if (m_AchList.ContainsKey(nIndex) == true)
            {
                m_AchList[nIndex].IsComplete = true;
            }
        }

        /// <summary>
        /// True when any incomplete achievement has reached its target, e.g. CurrentCount 5 with
        /// MaxCount 5; completed entries are ignored whatever their counts.
        /// </summary>
        public bool CheckExcMark()
        {
            foreach (var item in AchList)
            {
                if (item.Value.IsComplete)
                    continue;

                if (item.Value.CurrentCount >= item.Value.MaxCount)
                {
                    return true;
                }
            }


            return false;
        }

        public bool CheckExcMarkList(List<AchievementData> aList)
        {
            foreach (var item in aList)
            {
                if (item.IsComplete)
                    continue;

                if (item.CurrentCount >= item.MaxCount)
                {
                    return true;
                }
            }

            return false;
        }

        public bool CheckExcMarkList(E_Ach_Category category)
        {
            return CheckExcMarkList(GetAchList(category));
        }

        /// <summary>
        /// Copies the values into a new list before filtering, so the result is a snapshot that
        /// callers can change without touching m_AchList.
        /// </summary>
        public List<AchievementData> GetAchList(E_Ach_Category category)
        {
            List<AchievementData> aList = AchList.Values.ToList();
            return aList.FindAll(x => x.Categoty == (int)category);
        }

        /// <summary>
        /// Chooses which table columns hold the target count for an achievement type; types not
        /// listed fall back to MAXCOUNT_VALUE1, the same as the first group.
        /// </summary>
        public E_MaxCount_table parsingMaxCountValue(int nIndex)
        {
            switch ((E_AchieveType)nIndex)
            {
                case E_AchieveType.RANK_UP:
                case E_AchieveType.TAKE_GOLD:
                case E_AchieveType.STAGE_CLEAR_COUNT:
                case E_AchieveType.SPECIAL_STAGE_CLEAR_COUNT:
                case E_AchieveType.FRIEND_REGIST_COUNT:
                case E_AchieveType.TAKE_ARTIFACT:
                case E_AchieveType.PRESENT_FRIEND_POINT_COUNT:
                case E_AchieveType.ARTIFACT_LEVELUP_COUNT:
                case E_AchieveType.DRADEREX_EVOLUTION:
                case E_AchieveType.TAKE_DRADEREX:
                case E_AchieveType.DRADEREX_LEVELUP_COUNT:
                case E_AchieveType.DAILY_ACHIEVE_CLEAR_COUNT:
                case E_AchieveType.DRADEREX_ARENA_JOIN_COUNT:
                    return E_MaxCount_table.MAXCOUNT_VALUE1;

                case E_AchieveType.STAGE_THEME_CLEAR:
                case E_AchieveType.UN_USE1:
                case E_AchieveType.TAKE_DRADEREX_GRADE:
                case E_AchieveType.DRADEREX_EVOLUTION_GRADE:
                case E_AchieveType.DRADEREX_LEVELUP_GRADE_COUNT:
                    return E_MaxCount_table.MAXCOUNT_VALUE2;
            }

            return E_MaxCount_table.MAXCOUNT_VALUE1;
        }

        public override void OnRegist()
        {

        }

        public override void OnFixedUpdate()
        {

        }

        /// <summary>
        /// Requires index to be both in m_AchList and in the Achievement table, since the table
        /// lookup below uses the indexer, which throws for a missing key. The finished entry is
        /// removed and then replaced by its successor when one can be built.
        /// </summary>
        public void SetCompleteAchievement(int index)
        {
            if (m_AchList.ContainsKey(index) == false)
            {
                Debug.LogError("not have index in achlist : " + index);
                return;
            }

            m_AchList[index].IsComplete = true;
            m_AchList.Remove(index);

            
            var table = Game.Table.Manager.GetTable<Game.Table.Achievement>();

            // NextIndex is filled in by InitTableData; a value of -1 stops here with nothing
            // added.
            var achVer2 = table.Elements[index] as Game.Table.Achievement;
            if (achVer2.NextIndex == -1)
                return;

            AchievementData nextData = GetAchievementData(achVer2.NextIndex);
            if (nextData == null)
                return;

            m_AchList.Add(achVer2.NextIndex, nextData);
        }

        public void SetAchievementData(List<Share.Packet.Achievement> list)
        {
            if (list == null)
                return;

            foreach (var item in list)
            {
                SetAchievementData(item);
            }
        }

        public void SetAchievementData(Share.Packet.Achievement achdata)
        {
            if (m_AchList.ContainsKey(achdata.Index))
            {
                var data = m_AchList[achdata.Index];
                data.CurrentCount = achdata.CurValue;
                data.IsComplete = achdata.IsComplete;

                m_AchList[achdata.Index] = data;
            }
            else
            {
                // Example: if 102 requires 101, 101 requires 100, and the list holds 100, a packet
                // for 102 finds 100 through the recursion, removes it and adds 102 in its place.
                // Only positive results are removed, because -1 and 0 mean no listed ancestor was
                // found.
                int requireInex = FindAchieveListIndex(achdata.Index);
                if(requireInex > 0)
                    m_AchList.Remove(requireInex);
                AchievementData data = GetAchievementData(achdata.Index);
                if (data == null)
                    return;

                data.CurrentCount = achdata.CurValue;
                data.IsComplete = achdata.IsComplete;
                m_AchList.Add(achdata.Index, data);
            }

            // Progress is reported before the completion step, so GooglePlayServices gets the
            // packet's count even when the entry is removed right after.
            CheckGoogldAchieveCondition(achdata.CurValue, achdata.Index);

            // A completed record is removed at once and, where a successor exists, replaced by it.
            if (achdata.IsComplete)
                SetCompleteAchievement(achdata.Index);
        }

        private void CheckGoogldAchieveCondition(int count, int index)
        {
            var table = Game.Table.Manager.GetTable<Game.Table.Achievement>();
            if (table.Elements.ContainsKey(index) == false)
                return;

            var achVer2 = table.Elements[index] as Game.Table.Achievement;
            GooglePlayServices.CheckGoogleAchieveCondition(count, (E_AchieveType)achVer2.Type);
        }

        /// <summary>
        /// Walks the Require chain upward until it reaches a prerequisite present in m_AchList. It
        /// returns -1 once the chain reaches index 0, 0 when an index is not in the table, and
        /// otherwise the key of the listed ancestor.
        /// </summary>
        private int FindAchieveListIndex(int index)
        {
            if (index == 0)
                return -1;
            var table = Game.Table.Manager.GetTable<Game.Table.Achievement>();
            if (table.Elements.ContainsKey(index) == false)
                return 0;
            var achVer2 = table.Elements[index] as Game.Table.Achievement;
            if(m_AchList.ContainsKey(achVer2.Require))
                return achVer2.Require;
                
            return FindAchieveListIndex(achVer2.Require);
        }

        private AchievementData GetAchievementData(int index)
        {
            var table = Game.Table.Manager.GetTable<Game.Table.Achievement>();
            if (table.Elements.ContainsKey(index) == false)
                return null;

            var data = table.Elements[index] as Game.Table.Achievement;
            return GetAchievementData(data);
        }

        /// <summary>
        /// Requires data.PackageGroupID to be in DescPackList, because the indexer throws
        /// KeyNotFoundException otherwise; InitTableData checks this before calling.
        /// </summary>
        private AchievementData GetAchievementData(Game.Table.Achievement data)
        {
            var package = DescPackList[data.PackageGroupID];
            E_MaxCount_table parsingCount = parsingMaxCountValue(data.Type);

            int maxCount = 0;
            int maxCount2 = -1;
            // Example: STAGE_THEME_CLEAR with Value01 = 3 and Value02 = 10 maps to
            // MAXCOUNT_VALUE2, giving maxCount 10 and maxCount2 3; a MAXCOUNT_VALUE1 type with
            // Value01 = 50 gives maxCount 50 and maxCount2 -1.
            if ( parsingCount == E_MaxCount_table.MAXCOUNT_VALUE1)
            {
                maxCount = data.Value01;
            }
            else if (parsingCount == E_MaxCount_table.MAXCOUNT_VALUE2)
            {
                maxCount2 = data.Value01;
                maxCount = data.Value02;
            }
            else if (parsingCount == E_MaxCount_table.MAXCOUNT_VALUE3)
            {
                maxCount = data.Value03;
            }

            // The current count starts at 0, and the name and description strings are resolved
            // through GameText when the entry is built.
            AchievementData temp = AchievementData.CreateAchievementData(
                data.Index, data.Category, data.PackageGroupID, data.Type, package.ProductsType,
                package.ProductsId, package.Value, maxCount, maxCount2, 0, data.Require,
                GameText.GetText(data.NameStringIndex), GameText.GetText(data.DescStringIndex), data.IconPath
            );

            return temp;
        }

        /// <summary>
        /// Scans the whole Achievement table once: it lists every chain root and records each
        /// follower on its prerequisite.
        /// </summary>
        private void InitTableData()
        {
            if (m_initdataPlay == false)
                return;

            int initNextIndex = 0;
            
            var table = Game.Table.Manager.GetTable<Game.Table.Achievement>();
            foreach (var achVar_ in table.Elements)
            {
                var achVer2 = achVar_.Value as Game.Table.Achievement;
                // Rows with a prerequisite are not listed now; they only register themselves as
                // their prerequisite's NextIndex and are reached later through
                // SetCompleteAchievement. If several rows share one prerequisite, the last one
                // visited is kept.
                if (achVer2.Require != 0)
                {
                    if (table.Elements.ContainsKey(achVer2.Require))
                    {
                        var achVer3 = table.Elements[achVer2.Require] as Game.Table.Achievement;
                        achVer3.NextIndex = achVer2.Index;
                    }

                    continue;
                }
                

                // A chain root whose package group is missing is logged and skipped, since
                // GetAchievementData would throw on the lookup.
                if (DescPackList.ContainsKey(achVer2.PackageGroupID) == false)
                {
                    Debug.LogError("not found group id in packtable : " + achVer2.PackageGroupID);
                    continue;
                }

                AchievementData temp = GetAchievementData(achVer2);

                // Entries already present are kept rather than overwritten by fresh table data.
                if (m_AchList.ContainsKey(temp.AchIndex) == false)
                     m_AchList.Add(temp.AchIndex, temp);
                initNextIndex++;
                
            }

            m_initdataPlay = false;
        }

        /// <summary>
        /// Built on first access from the Package table and cached for this object's lifetime. It
        /// is keyed by GroupId, keeps the first package met for each group and skips rows that are
        /// not a Package.
        /// </summary>
        private Dictionary<int, Table.Package>  DescPackList
        {
            get
            {
                if (m_descpacklist == null)
                {
                    m_descpacklist = new Dictionary<int, Table.Package>();
                    Game.Table.Table packtable = Table.Manager.GetTable<Game.Table.Package>();
                    foreach (var data_ in packtable.Elements)
                    {
                        var packdata_ =  data_.Value as Table.Package;
                        if (packdata_ == null)
                            continue;

                        if (m_descpacklist.ContainsKey(packdata_.GroupId))
                            continue;
                        m_descpacklist.Add(packdata_.GroupId, packdata_);
                    }

                }
                return m_descpacklist;
            }
        }

        /// <summary>
        /// Only the first call runs the initial table scan and returns true; while IsStart stays
        /// true, later calls return false and change nothing.
        /// </summary>
        public bool CheckAchievementInfo()
        {
            if (IsStart)
                return false;

            IsStart = true;
            m_initdataPlay = true;

            InitTableData();


            return true;
        }
    }
}

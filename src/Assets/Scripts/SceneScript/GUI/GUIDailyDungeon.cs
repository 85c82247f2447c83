/*
 * Drives a lobby panel that lists daily special dungeons as banner slots and shows the selected
 * stage's title, difficulty, monster icons and possible rewards. SetDailyDungeonInfo stores the
 * dungeon array and rebuilds the panel through UpdateUI. UpdateUI hides old slots, clears the
 * detail area, reuses or adds slot objects, and selects the first dungeon through the
 * LogicDailyDungeon behind MyLoic when the list is not empty. SetDungeonRewardInfo fills the
 * detail area from the stage, view and reward tables, and destroys the previous call's reward
 * icons before it creates new ones. The stored dungeon array is shared state: the detail view
 * reads its first entry's week type, and SpriteHover matches stage IDs against it by slot
 * position.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game.Lobby
{
    public class GUIDailyDungeon : GameGUIIElement
    {
        public GameObject EXT_UIDailyDungeon;
        public GameObject EXT_ItemPrefab;
        public UIScrollView EXT_scrollView;
        public UIGrid EXT_parentGrid;
        public GameObject EXT_Block;
        
        public UIToggle[] EXT_Toggle;
        public UILabel EXT_DungeonTitleText;
        public UILabel EXT_DungeonInfoText;
        public UI2DSprite[] EXT_RewardItems;
        public UI2DSprite[] EXT_MonsterList;
        public UIButton EXT_DungeonButton;
        public UIGrid EXT_RewardGrid;
        public UIScrollView EXT_ScollView;

        public GameObject PrefabItem;

        /// <summary>
        /// Dungeons currently listed; entry i is shown in the slot keyed i. Null until
        /// SetDailyDungeonInfo is called.
        /// </summary>
        Game.Table.SpecialDungeon[] m_dungeonData;

        /// <summary>
        /// Icon names already placed in the reward grid for the current stage, used to drop
        /// duplicates; cleared on every SetDungeonRewardInfo call.
        /// </summary>
        List<string> m_RewardList = new List<string>(); 
        /// <summary>
        /// Reward icon objects created by the last SetDungeonRewardInfo call, destroyed at the
        /// start of the next one.
        /// </summary>
        List<GameObject> m_ObjList = new List<GameObject>();
        /// <summary>
        /// Banner slots keyed by creation order 0, 1, 2 and so on; slots are hidden and reused but
        /// never removed, so the keys stay contiguous from zero.
        /// </summary>
        Dictionary<int, GameObject> m_slotList = new Dictionary<int, GameObject>();
        

        void Awake()
        {
            gameObject.transform.localPosition = Vector3.zero;

            for (int i = 0; i < EXT_Toggle.Length; ++i)
            {
                // Tags each toggle with its array position, the same index SetToggleButton takes.
                var compo = EXT_Toggle[i].gameObject.AddComponent<Game.GUI.IntIndex>();
                compo.Index = i;
            }
        }

        public override void OnBegin()
        {
        }

        public override void OnUpdate()
        {

        }

        public override void OnEnd()
        {

        }

        public override void Show()
        {
            EXT_UIDailyDungeon.SetActive(true);
        }

        public override void Hide()
        {
            EXT_UIDailyDungeon.SetActive(false);
        }

        protected override void ShowOption()
        {

        }

        protected override void HideOption()
        {

        }

        public void SetToggleButton(int dayOfWeek)
        {
            // dayOfWeek indexes EXT_Toggle directly, so it must be below the toggle count.
            EXT_Toggle[dayOfWeek].value = true;
        }

        public void SetActiveBlock(bool isActive)
        {
            EXT_Block.SetActive(isActive);
        }

        /// <summary>
        /// Replaces the stored list and rebuilds every slot and the detail view.
        /// </summary>
        public void SetDailyDungeonInfo(Game.Table.SpecialDungeon[] dungeonData)
        {
            m_dungeonData = dungeonData;
            this.UpdateUI();
        }

        public void SetDungeonRewardInfo(int dungeonIndex)
        {
            // The overload below treats a null stage as nothing selected and clears the detail
            // view.
            Game.Table.Stage stageData = Game.Table.Manager.Get<Game.Table.Stage>(new int[] { dungeonIndex });
            SetDungeonRewardInfo(stageData);
        }

        public void SetDungeonRewardInfo(Game.Table.Stage dungeonData)
        {
            Game.Table.ViewStageinfo viewStageDungeon = null;
            if (dungeonData != null)
            {
                viewStageDungeon = Game.Table.Manager.Get<Game.Table.ViewStageinfo>(new int[] { dungeonData.Index });
                EXT_DungeonTitleText.text = GameText.GetText(dungeonData.StringIndex);
                EXT_DungeonInfoText.text = string.Format("{0}", GameText.GetText(dungeonData.GetDifficultStringIndex()));
                // The play button is enabled only when today's weekday as an int (DayOfWeek,
                // Sunday is 0) equals the week type of the first listed dungeon; this reads
                // m_dungeonData[0], so a non-null stage needs a non-empty list set first.
                if ((int)SynchronizationTime.GetSysDate().DayOfWeek == m_dungeonData[0].Week_type)
                {
                    EXT_DungeonButton.isEnabled = true;
                }
                else
                {
                    EXT_DungeonButton.isEnabled = false;
                }
            }
            else
            {
                // This branch never reads m_dungeonData, so ClearDungeonInfo can run before any
                // list is set.
                viewStageDungeon = null;
                EXT_DungeonTitleText.text = string.Empty;
                EXT_DungeonInfoText.text = string.Empty;
                EXT_DungeonButton.isEnabled = false;
            }
            // Each monster sprite gets the icon at the same position in the view row, or is
            // cleared when there is no view row.
            for(int monsterIndex = 0; monsterIndex < EXT_RewardItems.Length; ++monsterIndex)
            {
                if (viewStageDungeon == null)
                {
                    EXT_MonsterList[monsterIndex].sprite2D = null;
                }
                else
                {
                    EXT_MonsterList[monsterIndex].sprite2D =  Game.SceneUtility.IconResource.CreateIconSprite(viewStageDungeon.MonsterIcon[monsterIndex]);
                }
            }

            // Removes the previous stage's reward icons before building new ones, so repeated
            // selections do not pile up in the grid.
            m_RewardList.Clear();
            foreach (GameObject obj in m_ObjList)
            { 
                GameObject.Destroy(obj);
            }
            m_ObjList.Clear();
            
            if (dungeonData != null)
            {
                // Each rate row adds at most one icon per distinct icon name: type 1 units from a
                // drop group, type 2 items, type 3 a fixed info icon, type 4 artifacts. For
                // example, two type-2 rows naming items that share an icon name produce a single
                // grid entry.
                Game.Table.StageReward rewardTable = Game.Table.Manager.Get<Game.Table.StageReward>(new int[] { dungeonData.RewardIndex });
                for (int i = 0; i < rewardTable.Rates.Length; ++i)
                {
                    if (rewardTable.Rates[i].Type == 1)
                    {                        
                        Game.Table.DraderexDrop dropInfo = null;
                        // Scans the whole drop table and keeps every row whose Index equals the
                        // rate's value, so one rate can add several units' faces.
                        var enumer = Game.Table.Manager.GetTable<Game.Table.DraderexDrop>().Elements;
                        foreach (var info in enumer)
                        {
                            dropInfo = (Game.Table.DraderexDrop)info.Value;
                            if (dropInfo != null && dropInfo.Index == rewardTable.Rates[i].Value01)
                            {
                                Game.Table.Unit unitData = Game.Table.Manager.Get<Game.Table.Unit>(new int[] { dropInfo.DraderexIndex });
                                if (unitData != null)
                                {
                                    // This continue moves on to the next drop-table row, not the
                                    // next rate.
                                    if (m_RewardList.Contains(unitData.FaceName))
                                    {
                                        continue;
                                    }

                                    GameObject obj = Instantiate(PrefabItem) as GameObject;
                                    obj.transform.parent = EXT_RewardGrid.transform;
                                    obj.transform.localScale = Vector2.one;
                                    obj.transform.localPosition = Vector3.zero;
                                    GUIRewardItem reward = obj.GetComponent<GUIRewardItem>();
                                    reward.SetItemInfo(unitData.FaceName, false);
                                    m_RewardList.Add(unitData.FaceName);
                                    m_ObjList.Add(obj);
                                }
                            }
                        }
                    }
                    else if (rewardTable.Rates[i].Type == 2)
                    {
                        Game.Table.Item item = Game.Table.Manager.Get<Game.Table.Item>(new int[] { rewardTable.Rates[i].Value01 });
                        if (m_RewardList.Contains(item.IconName))
                        {
                            // Here continue moves on to the next rate row.
                            continue;
                        }
                        GameObject obj = Instantiate(PrefabItem) as GameObject;
                        obj.transform.parent = EXT_RewardGrid.transform;
                        obj.transform.localScale = Vector2.one;
                        obj.transform.localPosition = Vector3.zero;
                        GUIRewardItem reward = obj.GetComponent<GUIRewardItem>();
                        reward.SetItemInfo(item.IconName, false);
                        m_RewardList.Add(item.IconName);
                        m_ObjList.Add(obj);
                    }
                    else if (rewardTable.Rates[i].Type == 3)
                    {
                        if (m_RewardList.Contains("Data/GUI/Icon/Item/info_icon2.png"))
                        {
                            continue;
                        }
                        GameObject obj = Instantiate(PrefabItem) as GameObject;
                        obj.transform.parent = EXT_RewardGrid.transform;
                        obj.transform.localScale = Vector2.one;
                        obj.transform.localPosition = Vector3.zero;
                        GUIRewardItem reward = obj.GetComponent<GUIRewardItem>();
                        // Only this reward type passes true to SetItemInfo.
                        reward.SetItemInfo("Data/GUI/Icon/Item/info_icon2.png", true);
                        m_RewardList.Add("Data/GUI/Icon/Item/info_icon2.png");
                        m_ObjList.Add(obj);
                    }
                    else if (rewardTable.Rates[i].Type == 4)
                    {
                        Game.Table.Artifact evoitem = Game.Table.Manager.Get<Game.Table.Artifact>(new int[] { rewardTable.Rates[i].Value01 });
                        if (m_RewardList.Contains(evoitem.IconRes))
                        {
                            continue;
                        }
                        GameObject obj = Instantiate(PrefabItem) as GameObject;
                        obj.transform.parent = EXT_RewardGrid.transform;
                        obj.transform.localScale = Vector2.one;
                        obj.transform.localPosition = Vector3.zero;
                        GUIRewardItem reward = obj.GetComponent<GUIRewardItem>();
                        reward.SetItemInfo(evoitem.IconRes, false);
                        m_RewardList.Add(evoitem.IconRes);
                        m_ObjList.Add(obj);
                    }

                }
                // Rewinds the scroll view, lays out the new icons, then sets the drag amount to
                // zero on both axes so the list starts at its beginning.
                EXT_ScollView.ResetPosition();
                EXT_RewardGrid.Reposition();
                EXT_ScollView.SetDragAmount(0,0,false);
            }
        }

        private void AddSlot()
        {

            GameObject newSlot = Instantiate(EXT_ItemPrefab) as GameObject;
            newSlot.transform.parent = EXT_parentGrid.transform;
            newSlot.transform.localScale = Vector3.one;
            newSlot.transform.localPosition = Vector3.zero;

            // The next key is the current count, which keeps the keys at 0 to n-1; the prefab must
            // carry an IntIndex component.
            int index = m_slotList.Count;

            var intIndex = newSlot.GetComponent<Game.GUI.IntIndex>();
            intIndex.Index = index;
            m_slotList.Add(index, newSlot);
        }

        /// <summary>
        /// Reapplies the banner of the slot whose dungeon has stage ID nIndex. The match uses the
        /// position in m_dungeonData, which equals the slot key set by UpdateUI, so a list must be
        /// set first.
        /// </summary>
        public void SpriteHover(int nIndex)
        {

            Game.Table.Stage dungeonTable = Game.Table.Manager.Get<Game.Table.Stage>(new int[] { nIndex});

            for (int i = 0; i < m_dungeonData.Length; ++i)
            {

                if (nIndex == m_dungeonData[i].StageID)
                {
                    UI2DSprite spr = m_slotList[i].GetComponent<UI2DSprite>();
                    spr.sprite2D = Game.SceneUtility.IconResource.CreateIconSprite(m_dungeonData[i].Banner_image);
                }

            }

        }
        private void UpdateUI()
        {
            this.ClearSlot();
            this.ClearDungeonInfo();
            if (null == m_dungeonData)
            {
                return;
            }

            // Adds slots until there is one per dungeon, at most 10000 in one pass. With 3
            // dungeons and no slots, AddSlot runs three times (keys 0, 1, 2); with 3 dungeons and
            // 5 slots none are added, and slots 3 and 4 stay hidden by ClearSlot.
            for (int i = 0; i < 10000; ++i)
            {
                if (m_dungeonData.Length > m_slotList.Count)
                {
                    this.AddSlot();
                }
                else
                {
                    break;
                }
            }
            
            for (int i = 0; i < m_dungeonData.Length; i++)
            {
                m_slotList[i].SetActive(true);

                var intIndex = m_slotList[i].GetComponent<Game.GUI.IntIndex>();

                // Overwrites the creation index set by AddSlot with the stage ID, so the slot now
                // carries its stage rather than its position.
                intIndex.Index = m_dungeonData[i].StageID;

                UI2DSprite spr = m_slotList[i].GetComponent<UI2DSprite>();
                spr.sprite2D = Game.SceneUtility.IconResource.CreateIconSprite(m_dungeonData[i].Banner_image);


                Game.Table.Stage dungeonTable = Game.Table.Manager.Get<Game.Table.Stage>(new int[] { m_dungeonData[i].StageID});
                             

                // The difficulty label is the first UILabel found on the slot or its children.
                UILabel text = m_slotList[i].GetComponentInChildren<UILabel>();
                string diff = GameText.GetText(dungeonTable.GetDifficultStringIndex());
                text.text = diff;
            }

            // An empty list skips the selection and leaves the detail view cleared.
            LogicDailyDungeon logic = MyLoic as LogicDailyDungeon;
            if (m_dungeonData.Length > 0)
            {
                logic.SelectDungeon(m_dungeonData[0].StageID);
            }


            // Flags the grid and also forces an immediate layout, so reactivated and new slots are
            // placed now.
            EXT_parentGrid.repositionNow = true;
            EXT_parentGrid.Reposition();
        }

        private void ClearDungeonInfo()
        {
            SetDungeonRewardInfo(null);
        }

        /// <summary>
        /// Only deactivates the slots; they stay in m_slotList so UpdateUI can reuse them.
        /// </summary>
        private void ClearSlot()
        {
            foreach (KeyValuePair<int, GameObject> obj in m_slotList)
            {
                obj.Value.SetActive(false);
            }
        }
    }
}

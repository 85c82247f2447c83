/*
 * Builds and shows a lobby stage list from rows taken from a UIPool of prefab instances. OnBegin
 * registers the pool, hides the list and records the scroll panel's world position. AddStageList
 * fills one pooled row per stage under the grid. ShowStageList lays the grid out and scrolls back
 * to the recorded start, and ClearStageList hands the rows back to the pool.
 */
using UnityEngine;
using TORROVEL;
using Share;
namespace Game.Lobby
{
    public class GUIDigitalWorldFront : GameGUIIElement
    {
        /// <summary>
        /// Pool id shared by the Pooling, Request and Return calls below, so all three must use the
        /// same value.
        /// </summary>
        public const int STAGELISTITEM_POOL = 0;

        public GameObject EXT_StageListItemPrefab;
        public GameObject EXT_StageList;
        public UIPanel EXT_StageListPanel;
        public UIGrid EXT_StageListGrid;
        public UILabel EXT_StageListName;

        public UICamera EXT_Camera;

        GUIDigitalWorldFrontEvents m_events;
        /// <summary>
        /// World position of the scroll panel captured in OnBegin; ShowStageList writes it back to
        /// undo any scrolling done since.
        /// </summary>
        Vector2 m_stageListPosition = Vector2.zero;


        public override void OnBegin()
        {
            // onSettingStageListItem runs on each object the pool creates, so every row carries
            // the IntIndex that AddStageList writes.
            UIPool.Pooling(STAGELISTITEM_POOL, EXT_StageListItemPrefab, onSettingStageListItem, true);
            HideStageList();
            gameObject.transform.localPosition = Vector3.zero;

            m_events = GetComponent<GUIDigitalWorldFrontEvents>() as GUIDigitalWorldFrontEvents;

            m_stageListPosition = EXT_StageListPanel.transform.position;
        }
        public override void OnUpdate()
        {
        }
        public override void OnEnd()
        {
        }
        public void AddStageList(int offset, int nameIndex, string backImageName, string titleImageName, bool isEnable)
        {
            GameObject slot = UIPool.Request(STAGELISTITEM_POOL);
            // The row is named after its offset and gets the same number in IntIndex, so a clicked
            // row can be traced back to its stage offset.
            slot.name = offset.ToString();

            slot.transform.parent = EXT_StageListGrid.transform;
            Game.GUI.IntIndex index = slot.GetComponent<Game.GUI.IntIndex>() as Game.GUI.IntIndex;
            index.Index = offset;
            GUIStageListItem item = slot.GetComponent<GUIStageListItem>() as GUIStageListItem;
            item.EXT_StageName.text = GameText.GetText(nameIndex);
            item.EXT_BackgroundImage.spriteName = backImageName;
            item.EXT_StageTitleImage.spriteName = titleImageName;

            UIButton button = slot.GetComponent<UIButton>() as UIButton;
            // Pooled rows may keep click handlers from an earlier use, so they are cleared before
            // the row is reused.
            button.onClick.Clear();
            if (isEnable)
            {
            }

            // A disabled stage shows its overlay; an enabled one hides it.
            item.EXT_Disable.SetActive(!isEnable);

            // Setting transform.parent keeps the world scale, so the local scale is reset to one
            // to show the row at prefab size under the grid.
            item.transform.localScale = Vector3.one;
        }
        public void ClearStageList()
        {
            for (int i = 0; i < EXT_StageListGrid.transform.childCount; ++i)
            {
                Transform child = EXT_StageListGrid.transform.GetChild(i);
                UIPool.Return(STAGELISTITEM_POOL, child.gameObject);
            }
        }
        public void ShowStageList(int nameIndex)
        {
            EXT_StageList.SetActive(true);
            EXT_StageListGrid.Reposition();
            // Restoring the panel position together with a zero clip offset moves the scroll view
            // back to its first row.
            EXT_StageListPanel.transform.position = m_stageListPosition;
            EXT_StageListPanel.clipOffset = Vector2.zero;
            EXT_StageListName.text = GameText.GetText(nameIndex);
        }
        public void HideStageList()
        {
            EXT_StageList.SetActive(false);
        }
        private void onSettingStageListItem(GameObject obj)
        {
            // Pool setup callback: adds the IntIndex that AddStageList later fills with the stage
            // offset.
            obj.AddComponent<Game.GUI.IntIndex>();
        }
    }
}

/*
 * Lists inventory items in a scrolling grid of reusable slots. Slots are made from EXT_ItemPrefab
 * by AddSlot and keyed 0, 1, 2… in m_slotList. UIUpdate reuses or adds one slot per item, fills it
 * and maps the item ID to its status component. Clicks are passed to whatever callback is set in
 * SelectProcedure.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.GUI;
using Game.User;
using Game.Table;


namespace Game.Lobby
{
    public class GUIDraderexSelect : GameGUIIElement 
    {
        public GameObject EXT_ItemPrefab;
        public UIGrid EXT_parentGrid;
        public UIScrollView EXT_scrollView;

        public UILabel EXT_ColletionCount;

        public UILabel EXT_NoItemListText;

        Action<GameObject> m_procedure = null;
        /// <summary>
        /// Slot keys run from 0 to Count − 1 because AddSlot keys by Count and nothing is removed;
        /// GetSlot throws for any other index.
        /// </summary>
        Dictionary<int, GameObject> m_slotList = new Dictionary<int, GameObject>();

        /// <summary>
        /// Rebuilt by every UIUpdate; it maps item ID to the slot that shows that item.
        /// </summary>
        Dictionary<long, GUIDraderexStatus> m_iteminfoList = new Dictionary<long, GUIDraderexStatus>();

        public Dictionary<long, GUIDraderexStatus> ItemInfoList { get { return m_iteminfoList; } }
        public Dictionary<int, GameObject> SlotList { get { return m_slotList; } }

        public Action<GameObject> SelectProcedure
        {
            get { return m_procedure; }
            set { m_procedure = value; }
        }

        public GameObject GetSlot(int index)
        {
            return m_slotList[index];
        }

        public override void Show()
        {
            gameObject.SetActive(true);
        }        

        public override void Hide()
        {
            gameObject.SetActive(false);
        }
         
        protected override void ShowOption() { }

        protected override void HideOption() { }

        public void SetActiveInventoryTabButton(bool isActive)
        {
    
        }

        public void RepositionScrollView()
        {
            // Moving by the negative of the local y brings the scroll view's y back to zero, the
            // top of the list.
            Vector3 moveLocalOffset = new Vector3(0.0f, -1.0f * EXT_scrollView.transform.localPosition.y, 0.0f);
            EXT_scrollView.MoveRelative(moveLocalOffset);
        }


        public void Create( int invenCount )
        {
            for (int i = 0; i < invenCount; ++i )
            {
                AddSlot();
            }
        }

        public void AddSlot()
        {
            // The prefab must carry IntIndex, which receives the slot's key; UIUpdate also expects
            // LongIndex and GUIDraderexStatus on it.
            var obj = GameObject.Instantiate(EXT_ItemPrefab) as GameObject;
            obj.transform.parent = EXT_parentGrid.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;

            int nSlotIndex = m_slotList.Count;
            IntIndex intIndex = obj.GetComponent<IntIndex>();
            intIndex.Index = nSlotIndex;
            m_slotList.Add(nSlotIndex, obj);
        }

        public void SetCollectionCount(int itemCount, int invenCount)
        {
        }

        public void SetSortTypeName(string sortName)
        {
        }

        public void SetSrotProperty(string sortName)
        {
        }

        /// <summary>
        /// Hides every slot, then shows one per item in order, adding slots when the list outgrows
        /// them. Slots past the item count stay hidden. Two items with the same ID make
        /// Dictionary.Add throw.
        /// </summary>
        public void UIUpdate(List<Game.User.IItem> itemList)
        {
            ClearSlot();
            int index = 0;

            Information user = UserManager.Instance.Get<Information>();

            foreach (var item in itemList)
            {
                if (m_slotList.Count <= index)
                    AddSlot();

                m_slotList[index].SetActive(true);
               
                LongIndex longIndex = m_slotList[index].GetComponent<LongIndex>();
                var itemInfo = m_slotList[index].GetComponent<GUIDraderexStatus>();
                itemInfo.ClearInfo();

                itemInfo.SetInfo(item);

                m_iteminfoList.Add(item.ID, itemInfo);
                

                // The slot's LongIndex takes the item ID, so a selected slot can be mapped back to
                // its item.
                longIndex.Index = item.ID;

                ++index;
            }
            EXT_parentGrid.Reposition();
        }

        /// <summary>
        /// Forwards the clicked slot to SelectProcedure; with none set, the click is ignored.
        /// </summary>
        public void HandlingSelected(GameObject gameObject)
        {
            if (m_procedure == null)
                return;

            m_procedure.Invoke(gameObject);
        }

        private void ClearSlot()
        {
            foreach (var slot in m_slotList)
                slot.Value.SetActive(false);

            m_iteminfoList.Clear();
        }


        public void SetNoItemListText(bool isActive)
        {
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

    }
}

//========================================
// 
// 文件名称(File Name)：        GUIFavorGrid.cs
// 
// 功能描述(Descriptoin)：      好感道具列表
// 
//========================================
using Game.Table;
using Share;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Lobby
{
    using UnityEngine;
	using System.Collections.Generic;
	using User;
	using Table;
	using Game.GUI;
	using Item = Game.Table.Item;

    /// <summary>
    /// Builds one row per material item under this transform, ordered by SortList, then lays the
    /// rows out with the attached UIGrid.
    /// </summary>
    public class GUIFavorGrid : MonoBehaviour
    {
        /// <summary>
        /// Rows are added to this list and m_FavorInfoList together, so index k of each refers to
        /// the same row.
        /// </summary>
        private List<GameObject> m_ObjList = new List<GameObject>();
        private List<GUIFavorInfo> m_FavorInfoList = new List<GUIFavorInfo>();
        /// <summary>
        /// Prefab cloned for each row; it needs a GUIFavorInfo component, since RefreshList calls
        /// SetFavorinfo on what GetComponent returns.
        /// </summary>
        public GameObject item;

        /// <summary>
        /// Returns the live list itself, so a later RefreshList clears and refills what callers
        /// hold.
        /// </summary>
        public List<GUIFavorInfo> GetFavorInfoList()
        {
            
            return m_FavorInfoList;
        }

        public int GetListCount()
        {
            return m_ObjList.Count;
        }

        /// <summary>
        /// InitItem has an empty body, so rows exist only after RefreshList is called.
        /// </summary>
        void Start()
        {
            InitItem();
        }

        void InitItem()
        {
        }

        public void RefreshList()
        {

            Game.User.Inventory AllInventory = IManager<UserManager>.Instance.Get<Game.User.Inventory>();
            //获取物品信息列表
            List<IItem> AllItemList = new List<IItem>();
            AllItemList = AllInventory.GetAllItemList(E_Type.MATERIAL);

            int AllItemCount = AllInventory.GetItemCount(E_Type.MATERIAL);
            // Destroy takes effect at the end of the frame, so SetActive(false) hides the old rows
            // at once.
            foreach (GameObject i in m_ObjList)
            {
                i.SetActive(false);
                GameObject.Destroy(i);
            }

            foreach (GUIFavorInfo info in m_FavorInfoList)
            {
                GameObject.Destroy(info);
            }

            m_ObjList.Clear();
            m_FavorInfoList.Clear();

            // One current-draderex item is shared by every row; the as-cast yields null if the
            // item is not a DraderexItem.
            DraderexItem temp_draderex = (AllInventory.GetItem(E_Type.DRADEREX, AllInventory.GetCurrentDraderexID())) as DraderexItem;

            // Sorting happens before instantiation so the order of child rows follows the sort.
            SortList(AllItemList);

            //物品好感度列表
            for (int i = 0; i < AllItemList.Count; ++i)
            {
                IItem CurDraderexFood = AllItemList[i];
                GameObject obj = GameObject.Instantiate(item) as GameObject;
                obj.transform.parent = this.transform;
                obj.transform.localScale = Vector2.one;
                obj.transform.localPosition = Vector3.zero;


                Item Temp_item = Game.Table.Manager.Get<Item>(CurDraderexFood.Index());
                // Without a table entry the method stops here, so later items get no row and the
                // activation and layout steps are skipped.
                if (Temp_item == null) return;
                GUIFavorInfo CppItemGrid = obj.GetComponent<GUIFavorInfo>();
                CppItemGrid.SetFavorinfo(temp_draderex, Temp_item, CurDraderexFood);
                m_FavorInfoList.Add(CppItemGrid);
                m_ObjList.Add(obj);
            }
            //显示
            foreach (GameObject i in m_ObjList)
            {
                i.SetActive(true);
            }
            // Reposition arranges the rows now, and repositionNow asks the grid to lay out again
            // on a later update.
            this.GetComponent<UIGrid>().repositionNow = true;
            this.GetComponent<UIGrid>().Reposition();
        }


        public void swap(List<IItem> list, int a, int b)
        {
            IItem cur_item = list[a];
            list[a] = list[b];
            list[b] = cur_item;
        }

        /// <summary>
        /// In-place ascending sort by Value_2, then Value_1; for each i, any smaller later entry is
        /// swapped in. With (Value_2,Value_1) = [(3,0),(1,5),(1,2)], i=0 gives [(1,2),(3,0),(1,5)],
        /// and i=1 gives [(1,2),(1,5),(3,0)].
        /// </summary>
        public void SortList(List<IItem> List)
        {
            for (int i = 0; i < List.Count - 1; ++i)
            {
                for (int j = i + 1; j < List.Count; ++j)
                {
                    // Both entries are looked up again on every comparison because swaps change
                    // what sits at i.
                    Item temp_type_1 = Game.Table.Manager.Get<Item>(List[i].Index());
                    // A missing table entry ends the sort early, leaving the list partly ordered.
                    if (temp_type_1 == null) return;
                    Item temp_type_2 = Game.Table.Manager.Get<Item>(List[j].Index());
                    if (temp_type_2 == null) return;
                    if (temp_type_2.Value_2 < temp_type_1.Value_2)
                    {
                        //交换
                        swap(List, j, i);
                    }
                    else if (temp_type_2.Value_2 == temp_type_1.Value_2)
                    {
                        if (temp_type_2.Value_1 < temp_type_1.Value_1)
                        {
                            swap(List, j, i);
                        }
                    }
                }
            }
        }

        // 在source 节点下找名字为" strName"的节点
        GameObject GetChildObj(GameObject source, string strName)
        {
            GameObject obj = null;
            // Only direct children are checked; the first with a matching name wins, and null is
            // returned if none matches.
            for (int i = 0; i < source.transform.childCount; i++)
            {
                Transform trans = source.transform.GetChild(i);
                if (trans.name == strName)
                {
                    obj = trans.gameObject;
                    break;
                }
            }
            return obj;
        }
    }
}

/*
 * Builds a Unity grid of compose entries from the inventory's DRADEREX items and keeps the spawned
 * objects between refreshes. RefreshList destroys the objects from the previous call, sorts the
 * items with SortList, drops the ones that fail its filters, and instantiates the item prefab
 * under this transform for each remaining item. m_ObjList holds the live instances and is shared
 * with callers through ObjList, so it is only valid until the next RefreshList call.
 */
using UnityEngine;
using Game.Table;
using Game.User;
using System.Collections.Generic;
namespace Game.Lobby
{
    public class GUIComposeGrid : MonoBehaviour
    {
        /// <summary>
        /// Prefab cloned once per listed item in RefreshList; it must carry a GUIComposeInfo
        /// component and a direct child named Mat_DraderexIndex.
        /// </summary>
        public GameObject           item;

        List<GameObject>            m_ObjList = new List<GameObject>();
        public List<GameObject> ObjList
        {
            get { return m_ObjList; }
        }

        void Start()
        {
        }
        public void swap(List<IItem> list, int a,int b)
        {
            IItem temp = list[a];
            list[a] = list[b];
            list[b] = temp;
        }
        /// <summary>
        /// Sorts in place in ascending order of Data.Index, then Level, by swapping any later
        /// element that should come first. For indices [3,1,2]: i=0 swaps in 1 giving [1,3,2]; i=1
        /// swaps in 2 giving [1,2,3].
        /// </summary>
        public void SortList(List<IItem> List)
        {
            for (int i = 0; i < List.Count - 1; i++ )
            {
                for (int j = i + 1; j < List.Count; j++ )
                {
                    // Items are re-read on each inner pass because a swap may have replaced
                    // List[i].
                    DraderexItem data = List[i] as DraderexItem;
                    DraderexItem data2 = List[j] as DraderexItem;

                    if (data2.Data.Index < data.Data.Index)
                    {
                        swap(List, j, i);
                    }
                    else if (data2.Data.Index == data.Data.Index)
                    {
                        if (data2.Level < data.Level)
                        {
                            swap(List, j, i);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 몬스터 리스트를 다시 그린다.
        /// </summary>
        public void RefreshList()
        {
            Game.User.Inventory Inven = IManager<UserManager>.Instance.Get<Game.User.Inventory>();

            // Clears the previous refresh first so repeated calls do not stack duplicate entries.
            foreach (var item in m_ObjList)
            {
                Destroy(item);
            }
            m_ObjList.Clear();

            List<IItem> itemList = new List<IItem>();
            itemList = Inven.GetAllItemList(Share.E_Type.DRADEREX);

            SortList(itemList);

            //팀리스트를 받아오자.
            var TeamSetting = IManager<LogicManager>.Instance.Get<TeamSetting>();

            var Comp = IManager<LogicManager>.Instance.Get2<LogicCompose>();


            for (int i = 0; i < itemList.Count; ++i)
            {
                IItem    item = itemList[i];
                // The item is looked up again by ID as a DraderexItem; if that lookup yields
                // nothing, the entry is skipped.
                DraderexItem item2 = Inven.GetItem(Share.E_Type.DRADEREX, item.ID) as DraderexItem;
                if (item2 == null)
                    continue;

                if (Inven.GetCurrentDraderexID() == item.ID)
                    continue;

                if (item2.LockState == Share.E_DraderexState.LOCK)   //잠금상태 이면 위해 리스트에 포함 안시킨다.
                    continue;

                if (TeamSetting.IsTeamJoin(item2.ID))               //팀에 포함되어 있다면 리스트에 포함안시킨다.
                    continue;

                Unit UnitTable  = Game.Table.Manager.Get<Unit>(item2.Data.Index);
                int TabIndex    = UnitTable.TabIndex;

                //디지몬 종류에 따른 텝....
                if (TabIndex != (int)Comp.GetBtnState())
                    continue;

                GameObject obj = Instantiate(this.item) as GameObject;
                // Parenting under this grid and resetting scale and position lets UIGrid lay the
                // entries out.
                obj.transform.parent = transform;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
                GameUtil.SetGameObjectLayer(obj, gameObject.layer);
                GUIComposeInfo compInfo = obj.GetComponent<GUIComposeInfo>();
                compInfo.SetComposeinfo(item2, item);

                //인연도감 체크
                UILabel indexLabel = GetChildObj(obj, "Mat_DraderexIndex").GetComponent<UILabel>();
               
                // If the label is missing the method returns at once, leaving later items unbuilt
                // and the grid unrepositioned.
                if (indexLabel == null)
                {
                    return;
                }
                // Alpha is set to true when GetArrayCheckByIndex returns false for the label text.
                if(!Comp.GetArrayCheckByIndex(indexLabel.text))
                {
                    compInfo.SetAlpha(true);
                }
                else
                {
                    compInfo.SetAlpha(false);
                }
                m_ObjList.Add(obj);
            }

            foreach (var item in m_ObjList)
            {
                item.SetActive(true);
            }

            // Repositions after all entries are added, so the layout covers every new child.
            GetComponent<UIGrid>().repositionNow = true;
            GetComponent<UIGrid>().Reposition();
        }
        void InitItem()
        {
        }

        /// <summary>
        /// Searches direct children only and returns the first match by name, or null when none
        /// matches.
        /// </summary>
        GameObject GetChildObj(GameObject source, string strName)
        {
            GameObject ResultObj = null;
            for (int i = 0; i < source.transform.childCount; i++)
            {
                var child = source.transform.GetChild(i);

                if( child.name == strName)
                {
                    ResultObj = child.gameObject;
                    break;
                }
            }

            return ResultObj;
        }
    }
}

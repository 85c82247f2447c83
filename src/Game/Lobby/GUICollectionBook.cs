/*
 * Shows collection icons in a recycling scroll view. Awake builds a pool of MAX_PER_LINE times
 * MAX_COLUMN objects, AddCollectList supplies the data, and InitObject binds pooled objects to
 * entries. InitObject also tracks which object shows which ID, so ChangeInfo can update a visible
 * icon directly.
 */
using UnityEngine;
using Game.User;
using System.Collections.Generic;
using System.Linq;

namespace Game.Lobby
{
    public class GUICollectionBook : InfiniteScrollViewMono<GUICollectionIcon>
    {
        public GameObject EXT_GameObject;
        public GameObject EXT_Prefab;
        public UISprite[] EXT_ActiveBtn;


        public UIGrid EXT_Grid;
        public UIScrollView EXT_scrollView;

        private List<CollectIconInfo> m_collectList;

        const int MAX_PER_LINE = 8;
        const int MAX_COLUMN = 5;

        public Dictionary<int, GameObject> m_IconList = new Dictionary<int, GameObject>();
        /// <summary>
        /// Pool of 8 × 5 = 40 objects keyed 0 to 39, destroyed and emptied in OnEnd.
        /// </summary>
        Dictionary<int, GameObject> m_IconObjectList = new Dictionary<int, GameObject>();

        public void Awake()
        {
            AwakeInfinite();
            InitCreate();
        }

        private void InitCreate()
        {
            for (int i = 0; i < MAX_PER_LINE * MAX_COLUMN; ++i)
            {
                GameObject obj = Instantiate(EXT_Prefab) as GameObject;
                obj.transform.parent = EXT_Grid.transform;
                obj.transform.localScale = Vector2.one;
                obj.transform.localPosition = Vector2.zero;

                m_IconObjectList.Add(i, obj);
            }
        }

        public override void Show()
        {
            EXT_GameObject.SetActive(true);
        }

        public override void Hide()
        {
            EXT_GameObject.SetActive(false);
        }

        public override void OnBegin()
        {
            InitInfinite();

          }

        public override void OnUpdate()
        {
     
        }

        public override void OnEnd()
        {
            foreach (var sel in m_IconObjectList.Values)
            {
                Destroy(sel);
            }
            m_IconObjectList.Clear();
        }

        /// <summary>
        /// Only the sprite at nTab is shown; an nTab out of range hides all of them.
        /// </summary>
        public void SelectTab(int nTab)
        {
            for (int i = 0; i < EXT_ActiveBtn.Length; ++i)
            {
                if (i == nTab)
                {
                    EXT_ActiveBtn[i].gameObject.SetActive(true);
                }
                else
                {
                    EXT_ActiveBtn[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// IDs not currently bound to a pooled object are ignored.
        /// </summary>
        public void ChangeInfo(CollectIconInfo iconinfo)
        {
            if (m_IconList.ContainsKey(iconinfo.DraderexID))
            {
                GUICollectionIcon btn = m_IconList[iconinfo.DraderexID].GetComponent<GUICollectionIcon>();
                btn.SetIconInfo(iconinfo);
            }
        }

        protected override GUICollectionIcon InitObject(GameObject obj, int datapos)
        {
            GUICollectionIcon itemInfo = base.InitObject(obj, datapos);
            if (itemInfo == null)
                return null;

            if (m_collectList.Count <= datapos)
                return null;


            CollectIconInfo sel = m_collectList[datapos];

            itemInfo.SetIconInfo(sel);

            // A pooled object may still be registered under its previous ID, so those keys are
            // removed first to keep one ID per object; e.g. an object moving from ID 5 to ID 9
            // drops key 5 before key 9 is set.
            foreach (var key in m_IconList.Where(p => p.Value == obj).Select(p => p.Key).ToList())
            {
                m_IconList.Remove(key);
            }
            m_IconList[sel.DraderexID] = obj;
           

            return itemInfo;
        }

        /// <summary>
        /// The map is emptied because the new list's bindings replace all old ones; this must run
        /// before the scroll view asks for data, since m_collectList starts null.
        /// </summary>
        public void AddCollectList(List<CollectIconInfo> list)
        {
            m_IconList.Clear();
            m_collectList = list;

            InitDataInfinite();
        }

        protected override void InitDataInfinite()
        {
            ScrollView.DataNum = m_collectList.Count;
            ScrollView.InitData();
        }
    }
}

/*
 * Manages a fixed set of collection info slots and the labels for counts and paging.
 * GetCollectionInfo activates and returns one slot, and Clear hides them all.
 */
using UnityEngine;
using Game;
using Game.User;

namespace Game.Lobby
{
    public class GUICollection : GameGUIIElement
    {
        public GUICollectionInfo[] EXT_CollectionInfo;
        public UILabel EXT_CollectionCount;
        public UILabel EXT_NowPageText;
        public UILabel EXT_TotalPageText;
        public UILabel EXT_CompleteCount;
     	
        public override void Show()
        {
            base.Show();
        }

        public override void Hide()
        {
            base.Hide();
        }

        public override void OnBegin()
        {
            for (int i = 0; i < EXT_CollectionInfo.Length; ++i)
            {
                // Each slot gets an IntIndex component at begin; its value is not set here.
                EXT_CollectionInfo[i].gameObject.AddComponent<Game.GUI.IntIndex>();
            }
        }

        public override void OnUpdate()
        {
			
		}

        public override void OnEnd()
        {
       
        }

        public void SetCollectionCount(int count)
        {
            // Written with a leading slash to follow another label's number, e.g. 12 gives "/12";
            // SetTotalPageCount does the same for pages.
            EXT_CollectionCount.text = "/" + count.ToString();
        }
        public void SetTotalPageCount(int count)
        {
            EXT_TotalPageText.text = "/" + count.ToString();
        }
        public void SetNowPage(int page)
        {
            EXT_NowPageText.text = page.ToString();
        }
        public void SetCompleteCount(int count)
        {
            EXT_CompleteCount.text = count.ToString();
        }

        /// <summary>
        /// The slot must lie within EXT_CollectionInfo; it is activated before being returned, so
        /// callers fill it while it is visible.
        /// </summary>
        public GUICollectionInfo GetCollectionInfo(int slot)
        {
            EXT_CollectionInfo[slot].gameObject.SetActive(true);
            return EXT_CollectionInfo[slot];
        }

        public void Clear()
        {
            for (int i = 0; i < EXT_CollectionInfo.Length; ++i)
            {
                EXT_CollectionInfo[i].gameObject.SetActive(false);
            }
        }
    }
}

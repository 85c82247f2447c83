/*
 * Tracks collection entries keyed by ID, each with an IsHas flag, plus plain lists of in-game and
 * evolution indices. CompareList marks the entries named in a given ID list as owned and stores
 * their count in CurrentCollection. Unless the call is a market call, it then sends that count and
 * MaxCollection to the main lobby icon. CheckInventory gathers the distinct item indices in the
 * inventory and sends a CollectionAdd packet for each entry that CompareCollection newly flips to
 * owned. Entries must first be registered with AddCollectList, because the flag methods skip
 * unknown IDs.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Table;
using Share;
using Game.Lobby;

namespace Game.User
{
	/// <summary>
	/// Wraps one index; AddIngameCollect appends a new one on every call, so duplicates are kept.
	/// </summary>
	public struct InGameCollect
	{
		public InGameCollect( int index ) { this.index = index; }	    
		public int index;
	}

    public class CollectInfo : IContents
    {
        public bool IsLogin;

        private Dictionary<int, CollectIconInfo> m_CollectList = new Dictionary<int, CollectIconInfo>();
        private List<int> m_CollectEvoList = new List<int>();
		private List<InGameCollect> m_IngameCollect = new List<InGameCollect>();

        public int CurrentCollection
        {
            get;
            set;
        }

        public int MaxCollection
        {
            get;
            set;
        }
		/// <summary>
		/// Returns the list itself, so callers see and make live changes.
		/// </summary>
		public List<InGameCollect> GetIngameCollectList()
		{
			return m_IngameCollect;
		}

		public void AddIngameCollect( int nIndex )
		{
			InGameCollect collect = new InGameCollect(nIndex);
			m_IngameCollect.Add(collect);
		}

        public void AddEvoList(int nIndex)
        {
            m_CollectEvoList.Add(nIndex);
        }

        public Dictionary<int, CollectIconInfo> CollectList{
            get
            {
                return m_CollectList;
            }
        }

        public bool IsHasIndex(int nIndex)
        {
            return m_CollectList.ContainsKey(nIndex);
        }

        /// <summary>
        /// Returns true only on the change from not owned to owned, so a second call with the same
        /// ID returns false, as does an unregistered ID.
        /// </summary>
        public bool CompareCollection(int nIndex)
        {
            if (m_CollectList.ContainsKey(nIndex))
            {
                if (!m_CollectList[nIndex].IsHas)
                {
                    m_CollectList[nIndex].IsHas = true;
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        public void CheckInventory()
        {
            Inventory inventory = IManager<UserManager>.Instance.GetInventory();
            // The flags are updated on the collect info held by UserManager, which need not be
            // this instance.
            CollectInfo myCollect = IManager<UserManager>.Instance.GetCollectInfo();
            Dictionary<KeyValuePair<E_Type, long>, IItem> allitems = new Dictionary<KeyValuePair<E_Type, long>, IItem>();
            allitems = inventory.GetAllItem(E_Type.DRADEREX);
            List<int> itemList = new List<int>();
            foreach (KeyValuePair<KeyValuePair<E_Type, long>, IItem> pair in allitems)
            {
                // Each item is looked up again by its ID, and anything that is not a DraderexItem
                // is skipped.
                DraderexItem draderexData = inventory.GetItem(E_Type.DRADEREX, pair.Value.ID) as DraderexItem;
                if (null == draderexData)
                    continue;
                // Several items can share a collection index, so each index is kept once and sends
                // at most one packet.
                if (!itemList.Contains(draderexData.Data.Index))
                    itemList.Add(draderexData.Data.Index);
            }
            
            // Sorting makes the packets go out in ascending index order.
            itemList.Sort(delegate(int l, int r)
            {
                return l.CompareTo(r);
            });            
            for (int i = 0; i < itemList.Count; i++)
            {
                // For example, with inventory indices 5 and 2 and entry 2 already owned, the
                // sorted list is [2, 5]; only 5 flips, so one packet is sent.
                if (myCollect.CompareCollection(itemList[i]))
                    TORROVEL.SingleMonoBehaviour<Game.Network.Http>.Instance.Send(new Share.Packet.CtoS.CollectionAdd(itemList[i]), true, null);
            }
        }

        public void CompareList(List<int> list, bool isMarket = false)
        {
            // Counts every list element whose ID is registered, including already owned ones; a
            // duplicate in the list is counted each time.
            int num = 0;
            for (int i = 0; i < list.Count; i++)
            {
                if (m_CollectList.ContainsKey(list[i]))
                {
                    m_CollectList[list[i]].IsHas = true;
                    num++;
                }
            }
            // Replaces the previous count instead of adding to it.
            CurrentCollection = num;
            if (!isMarket)
            {
                Game.Lobby.LogicMainLobby lobbyLogic =  IManager<LogicManager>.Instance.Get2<Game.Lobby.LogicMainLobby>();
                lobbyLogic.SetIconState(3, CurrentCollection, MaxCollection);
            }
            
        }

        /// <summary>
        /// 보유중인 도감 ID 확인
        /// </summary>
        public bool ContainCollect( int nid )
        {
            return m_CollectList.ContainsKey( nid );
        }

        /// <summary>
        /// 도감 추가
        /// </summary>
        public void AddCollectList( CollectIconInfo data )
        {
            // Dictionary.Add throws on a DraderexID that is already present, so re-registering
            // needs RemoveCollect or ClearCollect first.
            m_CollectList.Add(data.DraderexID, data);
        }

        public void RemoveCollect(int id)
        {
            // Removing an ID that is not present does nothing.
            if (!m_CollectList.ContainsKey(id))
                return;

            m_CollectList.Remove(id);
        }

        public void ClearCollect()
        {
            m_CollectList.Clear();
        }

        public CollectIconInfo GetFriend(int id)
        {
            // The dictionary indexer throws KeyNotFoundException for an unknown ID, so check with
            // ContainCollect first.
            return m_CollectList[id];
        }

        public int CollectCount
        {
            // Counts registered entries, whether owned or not.
            get { return m_CollectList.Count; }
        }

        public override void OnRegist()
        {

        }
        public override void OnFixedUpdate()
        {

        }
    }
}

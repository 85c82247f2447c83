/*
 * Keeps three friend-related dictionaries keyed by FriendID: friends, connected and random. Each
 * has its own size cap. A FriendListType value picks the dictionary, the cap, the clear routine
 * and the add routine through parallel switch statements. Any type other than Random or CONNENT
 * falls through to the friend list. The public AddFriendList replaces a whole list from a server
 * packet list, and the other members read, look up or remove friends.
 */
using UnityEngine;
using System.Collections.Generic;
using TORROVEL;
using Game;
using Game.Network;
using Share;
using Share.Packet;
using Share.Packet.CtoS;
using Share.Packet.StoC;
using Game.Table;

namespace Game.User
{
    // 친구 정보
    public class Friend : IContents
    {
        /// <summary>
        /// The caps are chosen per list in GetMaxCount and checked again inside each Add method.
        /// </summary>
        private const int MAX_RANDOM_COUNT = 20;
        private const int MAX_CONNENCT_COUNT = 20;
        private const int MAX_FRIEND_COUNT = 50;

        /// <summary>
        /// Keyed by FriendID. RemoveFriend, GetFriend and SetFriend act only on this dictionary.
        /// </summary>
        private Dictionary<int, FriendData> m_friendList = new Dictionary<int, FriendData>();
        private Dictionary<int, FriendData> m_ConnectList = new Dictionary<int, FriendData>();
        private Dictionary<int, FriendData> m_RandomList = new Dictionary<int, FriendData>();

        public Friend()
        {

        }

		/// <summary> 오늘 받은 프랜드쉽 카운트  </summary>
		public int InviteCount
		{
			// Nothing in this class changes the value; it is only stored here for other code to
			// set and read.
			get;
			set;
		}

        /// <summary>
        /// This switch must list the same cases as GetFriendList, ClearList and AddFriendList so
        /// that a type's cap matches its dictionary.
        /// </summary>
        private int GetMaxCount(FriendListType type)
        {
            switch (type)
            {
                case FriendListType.Random:
                    return MAX_RANDOM_COUNT;
                case FriendListType.CONNENT:
                    return MAX_CONNENCT_COUNT;
                default:
                    return MAX_FRIEND_COUNT;
            }
        }

        private Dictionary<int, FriendData> GetFriendList(FriendListType type)
        {
            switch (type)
            {
                case FriendListType.Random:
                    return m_RandomList;
                case FriendListType.CONNENT:
                    return m_ConnectList;
                default:
                    return m_friendList;
            }
        }

        private void ClearList(FriendListType type)
        {
            switch (type)
            {
                case FriendListType.Random:
                    {
                        ClearRandom();
                    }
                    break;
                case FriendListType.CONNENT:
                    {
                        ClearConnect();
                    }
                    break;
                default:
                    {
                        ClearFriend();
                    }
                    break;
            }
        }

        /// <summary>
        /// The bool returned by the specific Add method is discarded here, so a rejected entry is
        /// dropped silently.
        /// </summary>
        private void AddFriendList(FriendListType type, FriendData data)
        {
            switch (type)
            {
                case FriendListType.Random:
                    { 
                        AddRandom(data);
                    }
                    break;
                case FriendListType.CONNENT:
                    {
                        AddConnect(data);
                    }
                    break;
                default:
                    {
                        AddFriend(data);
                    }
                    break;
            }
        }

        public bool AddFriendList(FriendListType type, List<Share.Packet.StoC.Friend> list)
        {
            // The target list is emptied before filling, so the packet replaces its previous
            // contents rather than merging with them.
            ClearList(type);

            foreach (Share.Packet.StoC.Friend friend in list)
            {
                // The cap is checked before each insert. When it triggers, the method returns
                // false, and entries already added from this packet stay in the list.
                if (GetFriendList(type).Count > GetMaxCount(type))
                {
                    return false;
                }

                FriendData fdata = FriendData.CreateData(friend.FriendID, friend.NickName, friend.FriendRank, friend.DraderexIndex, friend.DraderexLevel, friend.FriendDBIndex, friend.LoginTime, friend.IsSendPresent, friend.PvpPoint);


                AddFriendList( type, fdata );
            }

            return true;
        }

        private bool AddRandom(FriendData data)
        {
            if (MAX_RANDOM_COUNT < m_RandomList.Count)
            {
                return false;
            }

            // Dictionary.Add throws ArgumentException if the packet holds the same FriendID twice.
            m_RandomList.Add(data.FriendID, data);
            return true;
        }

        private bool AddConnect(FriendData data)
        {
            if (MAX_CONNENCT_COUNT < m_ConnectList.Count)
            {
                return false;
            }

            m_ConnectList.Add(data.FriendID, data);
            return true;
        }

        private bool AddFriend(FriendData data)
        {
            if (MAX_FRIEND_COUNT < m_friendList.Count)
            {
                return false;
            }

            m_friendList.Add(data.FriendID, data);
            return true;
        }

        public void RemoveFriend(int id)
        {
            // An unknown ID is ignored rather than treated as an error.
            if (!m_friendList.ContainsKey(id))
                return;

            m_friendList.Remove(id);
        }

        private void ClearFriend()
        {
            m_friendList.Clear();
        }

        private void ClearConnect()
        {
            m_ConnectList.Clear();
        }

        private void ClearRandom()
        {
            m_RandomList.Clear();
        }

        public FriendData GetFriend(int id)
        {
            FriendData data;
            // TryGetValue leaves data null when the ID is absent, so callers receive null.
            m_friendList.TryGetValue(id, out data);
            return data;
        }

        public void SetFriend(int id)
        {
            FriendData data = GetFriend(id);
            if (data == null)
                return;

            // Removing first lowers the count before AddFriend checks the cap, so the same entry
            // is put back under its ID.
            RemoveFriend(id);
            AddFriend(data);
        }

        public int FriendCount
        {
            get { return m_friendList.Count; }
        }

        public int ConnectListCount
        {
            get { return m_ConnectList.Count; }
        }

        /// <summary>
        /// Returns the live dictionary, so callers that edit it change this object's state
        /// directly.
        /// </summary>
        public Dictionary<int, FriendData> FriendList
        {
            get { return m_friendList; }
        }

        public List<FriendData> FriendListArray
        {
            get
            {
                // A new list is built on every read, so changes to it do not affect m_friendList.
                // Its order follows the dictionary's enumeration.
                List<FriendData> newArray = new List<FriendData>();
                foreach (KeyValuePair<int, FriendData> pair in m_friendList)
                {
                    newArray.Add(pair.Value);
                }
                return newArray;
            }
        }

        public Dictionary<int, FriendData> ConnectList
        {
            get { return m_ConnectList; }
        }

        public Dictionary<int, FriendData> RandomList
        {
            get { return m_RandomList; }
        }

        public override void OnRegist()
        {

        }

        public override void OnFixedUpdate()
        {
            
        }
    }
}

/*
 * Keeps the user's items in a dictionary keyed by an (E_Type, ID) pair, a separate map from emblem
 * index to count, the slot counters, and the current Draderex ID and index. Lookups and updates
 * rebuild the same pair through CreateKey, so an item is found only under both its type and its
 * ID. Reads of missing items return null or 0 instead of throwing. The type filters scan every
 * stored item.
 */
using UnityEngine;
using System.Collections.Generic;
using Share;
using Share.Packet;

namespace Game.User
{
	public class Inventory : IContents
    {
		private long m_CurrentDraderexID = 0;
		private int m_CurrentDraderexIndex = 0;

		private int m_ItemSlotCount = 0;		// 디지몬 보유 슬롯 수
		private int m_ArtifactSlotCount = 0;	// 낙인 보유 슬롯 수

		// 현재 보유한 슬롯 수
		private int m_UserSlotCount = 24;

		/// <summary>
		/// The key pairs type with ID, so equal IDs under different types are separate entries;
		/// KeyValuePair equality compares both fields.
		/// </summary>
		Dictionary<KeyValuePair<E_Type, long>, IItem> m_itemList = new Dictionary<KeyValuePair<E_Type, long>, IItem>();
		public Dictionary<int, int> m_EmblemitemList = new Dictionary<int, int>();

		/// <summary>
		/// 유저가 보유한 슬롯 수
		/// </summary>
		public int UserSlotCount
		{
			get
			{
				return m_UserSlotCount;
			}

			set
			{
				m_UserSlotCount = value;
			}
		}

		public int ItemSlotCount
		{
			get {
				return m_ItemSlotCount; 
			}

			set {
				m_ItemSlotCount = value;
			}
		}

		public int ArtifactSlotCount
		{
			get {
				return m_ArtifactSlotCount; 
			}

			set {
				m_ArtifactSlotCount = value;
			}
		}

		/// <summary>
		/// Returns the live dictionary itself, so callers that add or remove entries change this
		/// inventory.
		/// </summary>
		public Dictionary<KeyValuePair<E_Type, long>, IItem> ItemList
		{
			get
			{
				return m_itemList;
			}
		}

		public void SetCurrentDraderexID(long Id, int Index)
		{
			m_CurrentDraderexID = Id;
			m_CurrentDraderexIndex = Index;
		}
		
		public long GetCurrentDraderexID()
		{
			return m_CurrentDraderexID;
		}

		public int GetCurrentDraderexIndex()
		{
			return m_CurrentDraderexIndex;
		}

		public int GetItemCount(E_Type type)
		{
			int count = 0;

			// Matches on each stored item's own Type, not on the type half of its key.
			foreach (KeyValuePair<KeyValuePair<E_Type, long>, IItem> item in m_itemList)
			{
				if (type == item.Value.Type)
					count++;
			}

			return count;
		}

		public List<IItem> GetAllItemList(E_Type type)
		{
			List<IItem> itemList = new List<IItem>();

			foreach (KeyValuePair<KeyValuePair<E_Type, long>, IItem> item in m_itemList)
			{
				if (type == item.Value.Type)
				{
					itemList.Add(item.Value);
				}
			}

			return itemList;
		}

		/// <summary>
		/// Builds a new dictionary with keys rebuilt from each item's Type and ID; the IItem
		/// objects are the same instances that are stored here.
		/// </summary>
		public Dictionary<KeyValuePair<E_Type, long>, IItem> GetAllItem(E_Type type)
		{
			Dictionary<KeyValuePair<E_Type, long>, IItem> itemList = new Dictionary<KeyValuePair<E_Type, long>, IItem>();

			foreach (KeyValuePair<KeyValuePair<E_Type, long>, IItem> item in m_itemList)
			{
				if (type == item.Value.Type)
				{
					KeyValuePair<E_Type, long> t_key = new KeyValuePair<E_Type, long>(item.Value.Type, item.Value.ID);
					itemList.Add(t_key, item.Value);
				}
			}

			return itemList;
		}

		public KeyValuePair<E_Type, long> CreateKey(E_Type type, long id)
		{
			return new KeyValuePair<E_Type, long>(type, id);
		}

		/// <summary>
		/// The as-cast yields null both when the key is missing and when the stored item is not of
		/// the requested type.
		/// </summary>
		public Type GetItemCast<Type>(E_Type type, long key) where Type : IItem
		{
			return GetItem(CreateKey(type, key)) as Type;
		}

		public IItem GetItem(E_Type type, long key)
		{
			return GetItem(CreateKey(type, key));
		}

		public IItem GetItem(KeyValuePair<E_Type, long> key)
		{
			// A missing key returns null, unlike the dictionary indexer, which throws.
			if (m_itemList.ContainsKey(key) == false)
				return null;

			return m_itemList[key];
		}

		/// <summary>
		/// 특정 아이템 강화
		/// </summary>
		/// <param name="type"></param>
		/// <param name="id"></param>
		/// <param name="level"></param>
		/// <param name="exp"></param>
		public void UpdateStrengthenDraderex(E_Type type, long id, int level, int exp)
		{
			KeyValuePair<E_Type, long> key = CreateKey(type, id);

			// Precondition: the key must exist and its item must be a DraderexItem, otherwise the
			// indexer throws or oldItem is null.
			DraderexItem oldItem = m_itemList[key] as DraderexItem;
			oldItem.Level = level;
			oldItem.Experience = exp;

			m_itemList[key] = oldItem;
		}

		public void AddItem(IItem item)
		{
			if (item == null)
				return;

			KeyValuePair<E_Type, long> key = new KeyValuePair<E_Type, long>(item.Type, item.ID);

			// An item whose type and ID are already stored replaces the old entry instead of
			// making Dictionary.Add throw.
			if (m_itemList.ContainsKey(key))
			{
				UpdateDraderex(item.Type, item.ID, item);
				return;
			}

			m_itemList.Add(key, item);
		}

		/// <summary>
		/// 유저의 디지몬 정보 업데이트
		/// </summary>
		public void UpdateDraderex(E_Type type, long id, IItem item)
		{
			KeyValuePair<E_Type, long> key = CreateKey(type, id);
			// The indexer setter inserts when the key is absent, so this also adds new items.
			m_itemList[key] = item;
		}

		public void RemoveItem(E_Type type, long id)
		{
			KeyValuePair<E_Type, long> key = CreateKey(type, id);

			if (m_itemList.ContainsKey(key) == false)
				return;

			m_itemList.Remove(key);
		}

		public override void OnRegist()
		{}

		public override void OnFixedUpdate()
		{}

		/// <summary>
		/// An emblem type never seen reads as 0.
		/// </summary>
		public int GetEmblemCount(int EmblemType)
		{
			if ( m_EmblemitemList.ContainsKey(EmblemType) == false )
				return 0;

			return m_EmblemitemList[ EmblemType ];

		}

		public void SetEmblemCount(int EmblemType, int Count)
		{
			// Only changes entries that already exist; SetEmblemValue is the only method here that
			// creates one.
			if ( m_EmblemitemList.ContainsKey(EmblemType) == false )
				return;

			m_EmblemitemList[ EmblemType ] = Count;

		}

		public void SetEmblemValue(UserInfoEmblem emblemValue)
		{
			if( emblemValue == null )
				return;

			// Seeds 0 and then overwrites it, so Index 3 with Count 5 ends as 5 whether or not it
			// was present.
			if( m_EmblemitemList.ContainsKey(emblemValue.Index) == false )
				m_EmblemitemList.Add(emblemValue.Index, 0);

			m_EmblemitemList[emblemValue.Index] = emblemValue.Count;
		}
    }
}

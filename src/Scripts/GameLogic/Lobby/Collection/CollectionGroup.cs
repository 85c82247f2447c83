/*
 * Groups the draderex entries of one collection table row and turns them into GUI state.
 * CollectionGroup holds the row, its page and the entries added through AddCollection, and counts
 * how many are collected. Each ICollectionReward subclass decides the reward icon and amount.
 * UpdateRewardGroup then fills a GUICollectionInfo from a group in a fixed order: index, slot
 * icons, completion state, reward, text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SampleClassLibrary;
using Game.Table;
using Game.GUI;

namespace Game.Lobby
{
	public class CollectionGroup
	{
		private List<CollectionDraderex>		m_collections						= new List<CollectionDraderex>();
		
		private Game.Table.Collection							m_data						= null;
		private int												m_page						= 0;

		public CollectionGroup(Game.Table.Collection data, int page)
		{
			m_data											= data;
			m_page											= page;
		}

		public Game.Table.Collection							Data
		{
			get { return m_data; }
		}

		public int CollectionPage
		{
			get { return m_page; }
		}

		public List<CollectionDraderex> CollectionDraderexs
		{
			get { return m_collections; }
		}

		public void AddCollection(CollectionDraderex collection)
		{
			m_collections.Add(collection);
		}

		/// <summary>
		/// Counts the entries whose IsCollection flag is set, so for four entries with two
		/// collected the result is 2.
		/// </summary>
		public int CompleteCollectedCount()
		{
			int count										= 0;
			foreach(CollectionDraderex collection in m_collections)
			{
				if(collection.IsCollection)					count++;
			}
			return count;
		}

		/// <summary>
		/// A table index of 0 marks an empty slot, which gets an empty path instead of an icon
		/// lookup.
		/// </summary>
		public string GetIconPath(int slot)
		{
			if(m_data.CollectionsIndexs[slot] == 0)
				return string.Empty;
			
			return SceneUtility.IconResource.GetItemIconPath(Share.E_Type.DRADEREX, m_data.CollectionsIndexs[slot]);
		}

		/// <summary>
		/// Any uncollected entry makes this false, so a group with no entries counts as complete.
		/// </summary>
		public bool IsCollectionComplete()
		{
			foreach(CollectionDraderex collection in m_collections)
			{
				if(collection.IsCollection == false)		return false;
			}
			return true;
		}
	}

	/// <summary>
	/// Uses the generic carat icon (id 0), with the row's Value1 as the amount shown.
	/// </summary>
	public class CaratReward : ICollectionReward
	{
		public CaratReward() : base()
		{
		}

		public override void SetReward(GUICollectionInfo info, CollectionGroup group)
		{
			string iconPath = SceneUtility.IconResource.GetItemIconPath(Share.E_Type.CARAT, 0);
			info.SetReward(iconPath, group.Data.Value1);
		}
	}

	/// <summary>
	/// Here Value1 picks the egg icon rather than an amount, and the amount shown is always 1.
	/// </summary>
	public class EggReward : ICollectionReward
	{
		public EggReward() : base()
		{
		}
		
		public override void SetReward(GUICollectionInfo info, CollectionGroup group)
		{
			string iconPath					= SceneUtility.IconResource.GetItemIconPath(Share.E_Type.EGG, group.Data.Value1);
			info.SetReward(iconPath, 1);
		}
	}

	public class MoneyReward : ICollectionReward
	{
		public MoneyReward() : base()
		{
		}
		
		public override void SetReward(GUICollectionInfo info, CollectionGroup group)
		{
			string iconPath = SceneUtility.IconResource.GetItemIconPath(Share.E_Type.MONEY, 0);
			info.SetReward(iconPath, group.Data.Value1);
		}
	}

	public class StageStaminaReward : ICollectionReward
	{
		public StageStaminaReward() : base()
		{
		}
		
		public override void SetReward(GUICollectionInfo info, CollectionGroup group)
		{
			string iconPath = SceneUtility.IconResource.GetItemIconPath(Share.E_Type.STAGESTAMINA, 0);
			info.SetReward(iconPath, group.Data.Value1);
		}
	}

	/// <summary>
	/// Base for the reward types; subclasses supply SetReward, and UpdateRewardGroup calls it after
	/// drawing the slots and completion state.
	/// </summary>
	public abstract class ICollectionReward
	{
		public abstract void SetReward(GUICollectionInfo info, CollectionGroup group);

		protected ICollectionReward()
		{
		}

		public void UpdateRewardGroup(GUICollectionInfo info, CollectionGroup group, bool isReward)
		{
			// Tags the info's game object with the table row index through its IntIndex component.
			GUI.IntIndex intIndex				= info.gameObject.GetComponent<GUI.IntIndex>();
			intIndex.Index						= group.Data.Index;

			int slot = 0;
			// Slots are numbered in the order entries were added to the group, starting at 0.
			foreach(CollectionDraderex draderex in group.CollectionDraderexs)
			{
				info.SetCollectionIcon(slot, draderex.DraderexIndex, draderex.IsCollection);
				slot++;
			}

			// An already given reward takes priority; otherwise a fully collected group shows the
			// complete button, and an incomplete one shows neither.
			if(isReward)
				info.ActiveRewardComplete();
			else if(group.IsCollectionComplete())
				info.ActiveCompleteButton();

			SetReward(info, group);
			// The collected count comes from the entries, while the total comes from the table's
			// CollectionCount.
			info.SetTextInfo(GameText.GetText(group.Data.NameStringIndex), group.CompleteCollectedCount(), group.Data.CollectionCount);
		}
	}
}

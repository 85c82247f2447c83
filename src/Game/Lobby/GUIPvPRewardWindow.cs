/*
 * Lists the PvP reward rows for the user's reward group in a grid. Row objects come from a UIPool
 * registered in OnBegin. Each Show rebuilds the list: it returns every earlier row to the pool,
 * scans the PVPReward table, and requests one pooled row per matching entry. mRewardItems tracks
 * the rows currently taken from the pool, so they can be returned on the next refresh or when the
 * object is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

using Game;
using Game.Table;

namespace Game.Lobby
{
	public class GUIPvPRewardWindow : GameGUIIElement
	{
		public UIGrid EXT_PvPRewardItemGrid;
		public GameObject EXT_PvPRewardItemPrefab;
		private List<GameObject> mRewardItems = new List<GameObject>();

		public override void OnBegin()
		{
			UIPool.Pooling(POOL_PVPPVPREWARDITEM, EXT_PvPRewardItemPrefab, null, true);
		}
		
		public override void OnUpdate(){}
		public override void OnEnd() {}

		public override void Show()
		{
			base.Show();
			UpdateRewardItem();
		}

		// 종료.
		void OnDestroy()
		{
			ReturnItems();
		}

		// 윈도우를 숨김.
		public override void Hide()
		{
			base.Hide();
		}

		private void ReturnItems()
		{
			for (int i = 0; i < mRewardItems.Count; ++i)
			{
				UIPool.Return(POOL_PVPPVPREWARDITEM, mRewardItems[i]);
			}
			mRewardItems.Clear();
		}

		public void UpdateRewardItem()
		{
			ReturnItems();

			Game.Table.Table table = Game.Table.Manager.GetTable<Game.Table.PVPReward>();

			int i = 0;
			foreach(KeyValuePair<long, ITableItem> pair in table.Elements )
			{
				Game.Table.PVPReward tblReward = pair.Value as Game.Table.PVPReward;
				// Entries that are not PVPReward, or whose group differs from the user's, are
				// skipped without advancing i.
				if (tblReward == null)
					continue;
				if(tblReward.RewardGroup != Game.User.Information.mPvPRwardGroupID)
				{
					continue;
				}

				GameObject rewardItem = UIPool.Request(POOL_PVPPVPREWARDITEM);
				GUIPvPRewardItem rewardItemComponent = rewardItem.GetComponent<GUIPvPRewardItem>();
				// A pooled object lacking GUIPvPRewardItem goes straight back to the pool and
				// takes no row slot.
				if (rewardItemComponent == null)
				{
					UIPool.Return(POOL_PVPPVPREWARDITEM, rewardItem);
					continue;
				}
					
				// Only unparented objects are moved under the grid; reused rows keep their parent.
				// Each row sits 110 units below the previous one, e.g. the third match (i = 2) is
				// placed at y = -220 before the grid repositions them.
				if (rewardItem.transform.parent == null)
					rewardItem.transform.parent = EXT_PvPRewardItemGrid.transform;
				rewardItem.transform.localPosition = new Vector3(0, -110*i, 0);
				rewardItem.transform.localScale = Vector3.one;

				rewardItemComponent.SetInfo(GameText.GetText(tblReward.RewardDescStrIndex), GameText.GetText(tblReward.RankDescStrIndex) , i);
				++i;

				mRewardItems.Add(rewardItem);

			}
			EXT_PvPRewardItemGrid.repositionNow = true;
			EXT_PvPRewardItemGrid.Reposition();
		}

	}
}

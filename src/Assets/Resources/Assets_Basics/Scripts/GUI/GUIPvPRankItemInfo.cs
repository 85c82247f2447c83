/*
 * Fills one PvP ranking row with nickname, points, rank and a unit's face icon, and remembers the
 * row's account ID. A click sends that ID to MessageObject through Unity's SendMessage.
 */
using UnityEngine;

namespace Game.Lobby
{
	/// <summary>
	/// PvP 랭킹 목록의 한 줄 (GUIPvPMain 의 무한 스크롤 항목)
	/// </summary>
	public class GUIPvPRankItemInfo : InfiniteObjectInfo
	{
		public UILabel EXT_NickLabel;
		public UILabel EXT_PointLabel;
		public UILabel EXT_RankLabel;
		public UI2DSprite EXT_Icon;

		public GameObject MessageObject { get; set; }

		int mAccountID;

		public int AccountID
		{
			get { return mAccountID; }
		}

		public void SetInfo(string nickName, int pvpPoint, int pvpRank, int draderexIndex, int accountID)
		{
			mAccountID = accountID;
			// Each label is optional, and unassigned ones are skipped.
			if (EXT_NickLabel)
				EXT_NickLabel.text = nickName;
			if (EXT_PointLabel)
				EXT_PointLabel.text = pvpPoint.ToString();
			if (EXT_RankLabel)
				EXT_RankLabel.text = pvpRank.ToString();
			if (EXT_Icon)
			{
				Table.Unit unit = Table.Manager.Get<Table.Unit>(new int[] { draderexIndex });
				// If no unit row exists for the index, the icon is left empty.
				EXT_Icon.sprite2D = unit == null ? null : Game.SceneUtility.IconResource.CreateIconSprite(unit.FaceName);
			}
		}

		// 항목을 누르면 그 유저의 정보 창 (GUIPvPMain.OnClickDetailInfo)
		void OnClick()
		{
			if (MessageObject != null)
				MessageObject.SendMessage("OnClickDetailInfo", mAccountID);
		}
	}
}

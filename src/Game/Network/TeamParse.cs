using Game.User;
using Share;

namespace Game.Network
{
	/// <summary>
	/// 서버가 보낸 팀 슬롯 정보 (드라덱스 고유 번호) 를 유저의 드라덱스로 바꾼다.
	/// </summary>
	public static class TeamParse
	{
		/// <summary>
		/// 고유 번호의 드라덱스 (0 이면 빈 슬롯 : null)
		/// </summary>
		public static DraderexItem Parse(long draderexID)
		{
			// Zero marks an empty slot, so the inventory is not searched.
			if (draderexID == 0)
			{
				return null;
			}
			Game.User.Inventory inventory = IManager<UserManager>.Instance.Get<Game.User.Inventory>();
			// Null if the id isn't held or isn't a DraderexItem.
			return inventory.GetItem(E_Type.DRADEREX, draderexID) as DraderexItem;
		}
	}
}

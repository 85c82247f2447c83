using Game.User;
using Share;

namespace Game.Network
{
	/// <summary>
	/// 서버가 보낸 아이템 정보를 유저의 아이템으로 바꾼다.
	/// </summary>
	public static class UserParse
	{
		/// <summary>
		/// 아이템 하나 (Item 테이블에 없는 번호면 null)
		/// </summary>
		public static IItem Paser(Share.Packet.Item packet)
		{
			if (packet == null)
			{
				return null;
			}
			Table.Item data = Table.Manager.Get<Table.Item>(packet.ItemIndex);
			// An index with no Item table row gives null instead of an item without data.
			if (data == null)
			{
				return null;
			}

			Game.User.Item item = new Game.User.Item();
			// Every item built here is typed MATERIAL, whatever its table row.
			item.Type = E_Type.MATERIAL;
			item.ID = packet.ItemID;
			item.Data = data;
			return item;
		}
	}
}

namespace Share.Packet
{
	/// <summary>
	/// 아이템 하나의 정보
	/// </summary>
	public class Item
	{
		public Item ()
		{
			this.ItemID = 0;
			this.ItemIndex = 0;
		}

		#region Field

		public long ItemID							{ get; set; }		// 고유 번호
		public int ItemIndex						{ get; set; }		// Item 테이블 번호
		#endregion  //Field

	}
}

namespace Share.Packet.StoC
{
	/// <summary>
	/// 아이템 슬롯 확장 결과
	/// </summary>
	public class InvenAddItemSlot : IStoCPacket
	{
		public InvenAddItemSlot()
		{
			this.Carat = 0;
			this.TotalSlotCount = 0;
		}

		#region Field

		public int Carat               { get; set; }		// 확장 후 보유 캐럿
		public int TotalSlotCount      { get; set; }
		#endregion  //Field
	}
}

namespace Share.Packet.StoC
{
	/// <summary>
	/// 알 판매 결과
	/// </summary>
	public class InvenEggSell : IStoCPacket
	{
		public InvenEggSell()
		{
			this.EggID = 0;
			this.Money = 0;
		}

		#region Field

		public long EggID      { get; set; }
		public int Money       { get; set; }		// 판매 후 보유 머니
		#endregion  //Field
	}
}

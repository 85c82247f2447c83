namespace Share.Packet.StoC
{
	/// <summary>
	/// 재료 판매 결과
	/// </summary>
	public class InvenMaterialSell : IStoCPacket
	{
		public InvenMaterialSell()
		{
			this.MaterialType = 0;
			this.MaterialID = 0;
			this.Money = 0;
		}

		#region Field

		public int MaterialType      { get; set; }		// Share.E_Type
		public long MaterialID       { get; set; }
		public int Money             { get; set; }		// 판매 후 보유 머니
		#endregion  //Field
	}
}

namespace Share.Packet.CtoS
{
	/// <summary>
	/// 문장 교환 : 재료 문장 여러 개로 다른 문장
	/// </summary>
	public class EmblemExchange : ICtoSPacket
	{
		public EmblemExchange()
		{
			this.FromID = 0;
			this.FromCount = 0;
			this.ToID = 0;
		}

		#region Field

		public int FromID         { get; set; }
		public int FromCount      { get; set; }
		public int ToID           { get; set; }
		#endregion  //Field

		public override string Url()
		{
			return UrlCollection.EmblemExchange;
		}
	}
}

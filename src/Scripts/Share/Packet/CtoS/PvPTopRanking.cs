namespace Share.Packet.CtoS
{
	/// <summary>
	/// PvP 상위 랭킹 요청 (startRank ~ endRank 순위)
	/// </summary>
	public class PvPTopRanking : ICtoSPacket
	{
		public PvPTopRanking()
		{
			this.startRank = 0;
			this.endRank = 0;
		}

		#region Field

		public int startRank				{ get; set; }
		public int endRank				{ get; set; }
		#endregion  //Field

		public override string Url()
		{
			return UrlCollection.PvPTopRanking;
		}
	}
}

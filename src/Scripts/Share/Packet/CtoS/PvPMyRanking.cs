namespace Share.Packet.CtoS
{
	/// <summary>
	/// PvP 내 순위 주변 랭킹 요청
	/// </summary>
	public class PvPMyRanking : ICtoSPacket
	{
		public PvPMyRanking()
		{
		}

		public override string Url()
		{
			return UrlCollection.PvPMyRanking;
		}
	}
}

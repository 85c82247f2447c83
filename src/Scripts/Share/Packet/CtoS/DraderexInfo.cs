namespace Share.Packet.CtoS
{
	/// <summary>
	/// 보유 드라덱스와 팀 편성 요청
	/// </summary>
	public class DraderexInfo : ICtoSPacket
	{
		public DraderexInfo()
		{
		}

		public override string Url()
		{
			return UrlCollection.DraderexInfo;
		}
	}
}

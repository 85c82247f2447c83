namespace Share.Packet.CtoS
{
	/// <summary>
	/// 보유 진형 목록 요청
	/// </summary>
	public class InfoBatch : ICtoSPacket
	{
		public InfoBatch()
		{
		}

		public override string Url()
		{
			return UrlCollection.InfoBatch;
		}
	}
}

namespace Share.Packet.CtoS
{
	/// <summary>
	/// 로비 롤링 공지 목록 요청
	/// </summary>
	public class ServerNotice : ICtoSPacket
	{
		public ServerNotice()
		{
		}

		public override string Url()
		{
			return UrlCollection.ServerNotice;
		}
	}
}

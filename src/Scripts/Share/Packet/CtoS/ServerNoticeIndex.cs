namespace Share.Packet.CtoS
{
	/// <summary>
	/// 로비 롤링 공지 번호 목록 요청
	/// </summary>
	public class ServerNoticeIndex : ICtoSPacket
	{
		public ServerNoticeIndex()
		{
		}

		public override string Url()
		{
			return UrlCollection.ServerNoticeIndex;
		}
	}
}

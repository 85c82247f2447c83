namespace Share.Packet.CtoS
{
	/// <summary>
	/// 서버 이벤트(보상 비율) 목록 요청
	/// </summary>
	public class ServerEvent : ICtoSPacket
	{
		public ServerEvent()
		{
		}

		public override string Url()
		{
			return UrlCollection.ServerEvent;
		}
	}
}

namespace Share.Packet.CtoS
{
	/// <summary>
	/// 메일 목록 요청
	/// </summary>
	public class MailList : ICtoSPacket
	{
		public MailList()
		{
		}

		public override string Url()
		{
			return UrlCollection.MailList;
		}
	}
}

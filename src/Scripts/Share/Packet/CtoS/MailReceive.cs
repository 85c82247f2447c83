namespace Share.Packet.CtoS
{
	/// <summary>
	/// 메일 받기 (선택 보상 메일은 ItemIndex 에 고른 보상)
	/// </summary>
	public class MailReceive : ICtoSPacket
	{
		public MailReceive()
		{
			MailIndex = 0;
			ItemIndex = 0;
		}

		public MailReceive(long _MailIndex)
		{
			MailIndex = _MailIndex;
			ItemIndex = 0;
		}

		public long MailIndex		{ get; set; }
		public int ItemIndex		{ get; set; }

		public override string Url()
		{
			return UrlCollection.MailReceive;
		}
	}
}

namespace Share.Packet.CtoS
{
	/// <summary>
	/// 결제 영수증(Payload) 목록 요청
	/// </summary>
	public class PayloadList : ICtoSPacket
	{
		public PayloadList()
		{
		}

		public override string Url()
		{
			return UrlCollection.PayloadList;
		}
	}
}

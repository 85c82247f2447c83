namespace Share.Packet.CtoS
{
	/// <summary>
	/// 결제 보류 알림 (지급 오류)
	/// </summary>
	public class PurchaseHold : ICtoSPacket
	{
		public PurchaseHold()
		{
			this.PayLoad = string.Empty;
		}

		public string PayLoad				{ get; set; }

		public override string Url()
		{
			return UrlCollection.PurchaseHold;
		}
	}
}

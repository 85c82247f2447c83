namespace Share.Packet.CtoS
{
	/// <summary>
	/// 현금 상품 결제 전에 서버에 결제 식별값(payload) 발급 요청
	/// </summary>
	public class RequestPayload : ICtoSPacket
	{
		public RequestPayload()
		{
			this.ShopIndex = 0;
		}

		public RequestPayload(int _ShopIndex)
		{
			this.ShopIndex = _ShopIndex;
		}

		public int ShopIndex				{ get; set; }		// CashPurchaseList 번호

		public override string Url()
		{
			return UrlCollection.RequestPayload;
		}
	}
}

namespace Share.Packet.CtoS
{
	/// <summary>
	/// 한정 상품 구매 목록 요청
	/// </summary>
	public class PurchasedLimitedProductList : ICtoSPacket
	{
		public PurchasedLimitedProductList()
		{
		}

		public override string Url()
		{
			return UrlCollection.PurchasedLimitedProductList;
		}
	}
}

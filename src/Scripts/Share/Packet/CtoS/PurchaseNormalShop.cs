namespace Share.Packet.CtoS
{
	/// <summary>
	/// 일반 상점(골드, 캐럿, 우정/이벤트/무한 포인트) 상품 구매 요청
	/// </summary>
	public class PurchaseNormalShop : ICtoSPacket
	{
		public PurchaseNormalShop()
		{
			this.ShopIndex = 0;
		}

		public PurchaseNormalShop(int _ShopIndex)
		{
			this.ShopIndex = _ShopIndex;
		}

		public int ShopIndex				{ get; set; }		// ShopProductList 번호

		public override string Url()
		{
			return UrlCollection.PurchaseNormalShop;
		}
	}
}

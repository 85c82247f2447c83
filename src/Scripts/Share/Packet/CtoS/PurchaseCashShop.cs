/*
 * Client-to-server request to grant a cash-shop product, named by its shop index, order id and
 * payload, sent to the endpoint that Url returns.
 */
namespace Share.Packet.CtoS
{
	/// <summary>
	/// 검증된 현금 상품 지급 요청
	/// </summary>
	public class PurchaseCashShop : ICtoSPacket
	{
		public PurchaseCashShop()
		{
			this.ShopIndex = 0;
			this.OrderID = string.Empty;
			this.PayLoad = string.Empty;
		}

		/// <summary>
		/// Stores the arguments unchanged, so a null string passed in stays null.
		/// </summary>
		public PurchaseCashShop(int _ShopIndex, string _OrderID, string _PayLoad)
		{
			this.ShopIndex = _ShopIndex;
			this.OrderID = _OrderID;
			this.PayLoad = _PayLoad;
		}

		public int ShopIndex				{ get; set; }		// CashPurchaseList 번호
		public string OrderID				{ get; set; }
		public string PayLoad				{ get; set; }

		public override string Url()
		{
			return UrlCollection.PurchaseCashShop;
		}
	}
}

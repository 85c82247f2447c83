using System.Collections.Generic;

namespace Share.Packet.StoC
{
	/// <summary>
	/// 이미 구매해 더 살 수 없는 한정 상품 그룹 (LimitPurchaseGroup)
	/// </summary>
	public class PurchasedLimitedProductList : IStoCPacket
	{
		public PurchasedLimitedProductList()
		{
			this.ListLimitPurchaseGroup = new List<int>();
		}

		public List<int> ListLimitPurchaseGroup		{ get; set; }
	}
}

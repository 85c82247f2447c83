namespace Share.Packet.StoC
{
	/// <summary>
	/// 서버에 남아 있는 결제 한 건 : 결제 식별값, 상품, 진행 상태
	/// </summary>
	public class PayloadData
	{
		public PayloadData ()
		{
			this.payload = string.Empty;
			this.shop_id = 0;
			this.status = 0;
			this.order_id = string.Empty;
		}

		#region Field

		public string payload						{ get; set; }
		public int shop_id							{ get; set; }		// CashPurchaseList 번호
		public int status							{ get; set; }		// Const_Shop.E_PayloadState
		public string order_id						{ get; set; }
		#endregion  //Field
	}
}

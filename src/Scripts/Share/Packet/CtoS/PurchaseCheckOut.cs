/*
 * Client-to-server request for the server to verify a store receipt, sent as four plain strings:
 * the original JSON, its signature, the order id and the payload.
 */
namespace Share.Packet.CtoS
{
	/// <summary>
	/// 마켓 결제 영수증 검증 요청
	/// </summary>
	public class PurchaseCheckOut : ICtoSPacket
	{
		public PurchaseCheckOut()
		{
			this.OriginalJson = string.Empty;
			this.Signature = string.Empty;
			this.OrderID = string.Empty;
			this.PayLoad = string.Empty;
		}

		/// <summary>
		/// Assigns the arguments as given; nothing here checks them, so any checking happens on the
		/// receiving side.
		/// </summary>
		public PurchaseCheckOut(string _OriginalJson, string _Signature, string _OrderID, string _PayLoad)
		{
			this.OriginalJson = _OriginalJson;
			this.Signature = _Signature;
			this.OrderID = _OrderID;
			this.PayLoad = _PayLoad;
		}

		public string OriginalJson				{ get; set; }
		public string Signature				{ get; set; }		// Base64 서명
		public string OrderID				{ get; set; }
		public string PayLoad				{ get; set; }

		public override string Url()
		{
			return UrlCollection.PurchaseCheckOut;
		}
	}
}

/*
 * Client-to-server notice that a purchase was cancelled; it carries only the payload string.
 */
namespace Share.Packet.CtoS
{
	/// <summary>
	/// 결제 취소 알림
	/// </summary>
	public class PurchaseCancel : ICtoSPacket
	{
		public PurchaseCancel()
		{
			this.PayLoad = string.Empty;
		}

		public string PayLoad				{ get; set; }

		public override string Url()
		{
			return UrlCollection.PurchaseCancel;
		}
	}
}

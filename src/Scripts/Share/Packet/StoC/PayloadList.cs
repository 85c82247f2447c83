using System.Collections.Generic;

namespace Share.Packet.StoC
{
	/// <summary>
	/// 서버에 남아 있는 결제 목록 (끝나지 않은 결제를 이어가기 위해)
	/// </summary>
	public class PayloadList : IStoCPacket
	{
		public PayloadList()
		{
			this.ListPayload = new List<PayloadData>();
		}

		public List<PayloadData> ListPayload		{ get; set; }
	}
}

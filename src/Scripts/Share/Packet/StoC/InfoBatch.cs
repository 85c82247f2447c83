using System.Collections.Generic;

namespace Share.Packet.StoC
{
	/// <summary>
	/// 보유 진형 목록 응답
	/// </summary>
	public class InfoBatch : IStoCPacket
	{
		public InfoBatch ()
		{
			this.ListBatch = new List<BatchInfo>();
		}

		public List<BatchInfo> ListBatch				{ get; set; }
	}
}

using System.Collections.Generic;

namespace Share.Packet.StoC
{
	/// <summary>
	/// 로비 롤링 공지 번호 목록 응답 (바뀐 공지가 있는지 확인용)
	/// </summary>
	public class ServerNoticeIndex : IStoCPacket
	{
		public ServerNoticeIndex ()
		{
			this.serverNoticeIndex = new List<ServerNotice.ServerNoticeData>();
		}

		public List<ServerNotice.ServerNoticeData> serverNoticeIndex	{ get; set; }
	}
}

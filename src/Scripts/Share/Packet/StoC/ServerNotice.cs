using System.Collections.Generic;

namespace Share.Packet.StoC
{
	/// <summary>
	/// 로비 롤링 공지 목록 응답
	/// </summary>
	public class ServerNotice : IStoCPacket
	{
		/// <summary>
		/// 공지 하나
		/// </summary>
		public class ServerNoticeData
		{
			public int NoticeIdx						{ get; set; }		// 공지 번호
			public string NoticeText					{ get; set; }		// 공지 내용
		}

		public ServerNotice ()
		{
			this.serverNotice = new List<ServerNoticeData>();
		}

		public List<ServerNoticeData> serverNotice		{ get; set; }
	}
}

using System;
using System.Collections.Generic;

namespace Share.Packet.StoC
{
	/// <summary>
	/// 서버 이벤트(보상 비율) 목록 응답
	/// </summary>
	public class ServerEvent : IStoCPacket
	{
		/// <summary>
		/// 진행 중인 이벤트 종류 (비트 플래그)
		/// </summary>
		public enum ServerEventType
		{
			USEREXP		= 1 << 0,
			DRADEREXEXP	= 1 << 1,
			STAMINA		= 1 << 2,
			CARAT		= 1 << 3,
			GOLD		= 1 << 4,
		}

		/// <summary>
		/// 서버 이벤트 하나 : 기간과 보상 비율(%, 0 이면 해당 없음)
		/// </summary>
		public class ServerEventData
		{
			public DateTime StartTime				{ get; set; }
			public DateTime EndTime					{ get; set; }
			public int EventUserExpRate				{ get; set; }
			public int EventDraderexExpRate			{ get; set; }
			public int EventStaminaRate				{ get; set; }
			public int EventCaratRate				{ get; set; }
			public int EventGoldRate				{ get; set; }
		}

		public ServerEvent ()
		{
			this.ListServerEvent = new List<ServerEventData>();
		}

		#region Field

		public List<ServerEventData> ListServerEvent	{ get; set; }
		#endregion  //Field
	}
}

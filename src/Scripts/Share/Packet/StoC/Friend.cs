using System;

namespace Share.Packet.StoC
{
	/// <summary>
	/// 친구 목록의 친구 한 명 정보
	/// </summary>
	public class Friend
	{
		public Friend ()
		{
			this.NickName = string.Empty;
			this.LoginTime = DateTime.MinValue;
		}

		#region Field

		public int FriendID							{ get; set; }		// 친구 계정 번호
		public string NickName						{ get; set; }
		public int FriendRank						{ get; set; }		// 친구 계정 레벨
		public int DraderexIndex					{ get; set; }		// 대표 드라덱스 테이블 번호
		public int DraderexLevel					{ get; set; }
		public int FriendDBIndex					{ get; set; }
		public DateTime LoginTime					{ get; set; }		// 마지막 접속 시간
		public bool IsSendPresent					{ get; set; }		// 오늘 선물을 보냈는지
		public int PvpPoint							{ get; set; }
		#endregion  //Field
	}
}

using System.Collections.Generic;

namespace Share.Packet.StoC
{
	/// <summary>
	/// 내가 보낸 친구 신청 목록 응답
	/// </summary>
	public class FriendGetInviteList : IStoCPacket
	{
		public FriendGetInviteList ()
		{
			this.ListInviteFriend = new List<Friend>();
		}

		#region Field

		public List<Friend> ListInviteFriend				{ get; set; }
		#endregion  //Field
	}
}

using System.Collections.Generic;

namespace Share.Packet.StoC
{
	/// <summary>
	/// 내가 받은 친구 신청 목록 응답
	/// </summary>
	public class FriendGetInvitedList : IStoCPacket
	{
		public FriendGetInvitedList ()
		{
			this.ListInvitedFriend = new List<Friend>();
		}

		#region Field

		public List<Friend> ListInvitedFriend				{ get; set; }
		#endregion  //Field
	}
}

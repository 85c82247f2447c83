/*
 * Server-to-client friend list response; ListFriend starts as an empty list rather than null.
 */
using System.Collections.Generic;

namespace Share.Packet.StoC
{
	/// <summary>
	/// 친구 목록 응답
	/// </summary>
	public class FriendGetList : IStoCPacket
	{
		public FriendGetList ()
		{
			this.ListFriend = new List<Friend>();
		}

		#region Field

		public List<Friend> ListFriend				{ get; set; }
		#endregion  //Field
	}
}

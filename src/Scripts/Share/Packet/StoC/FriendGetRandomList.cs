/*
 * Server-to-client response with suggested random friends; ListFriend starts as an empty list
 * rather than null.
 */
using System.Collections.Generic;

namespace Share.Packet.StoC
{
	/// <summary>
	/// 추천(무작위) 친구 목록 응답
	/// </summary>
	public class FriendGetRandomList : IStoCPacket
	{
		public FriendGetRandomList ()
		{
			this.ListFriend = new List<Friend>();
		}

		#region Field

		public List<Friend> ListFriend				{ get; set; }
		#endregion  //Field
	}
}

/*
 * Friend request sent to the last search result. GUIFriendEvents.OnClickInvite fills it with
 * LogicFriend's searched account number and DB index.
 */
namespace Share.Packet.CtoS
{
	/// <summary>
	/// 검색한 유저에게 친구 신청
	/// </summary>
	public class FriendInvite : ICtoSPacket
	{
		public FriendInvite()
		{
			this.FriendID = 0;
			this.FriendDBIndex = 0;
		}

		public FriendInvite(int _FriendID, int _FriendDBIndex)
		{
			this.FriendID = _FriendID;
			this.FriendDBIndex = _FriendDBIndex;
		}

		public int FriendID					{ get; set; }		// 친구 계정 번호
		public int FriendDBIndex			{ get; set; }

		public override string Url()
		{
			return UrlCollection.FriendInvite;
		}
	}
}

/*
 * Accept-invite request. GUIFriendEvents.OnClickAccept fills it from the FriendID and DBIndex of
 * the GUIFriendInfo that holds the clicked button.
 */
namespace Share.Packet.CtoS
{
	/// <summary>
	/// 받은 친구 신청 수락
	/// </summary>
	public class FriendAcceptInvite : ICtoSPacket
	{
		public FriendAcceptInvite()
		{
			this.FriendID = 0;
			this.FriendDBIndex = 0;
		}

		public FriendAcceptInvite(int _FriendID, int _FriendDBIndex)
		{
			this.FriendID = _FriendID;
			this.FriendDBIndex = _FriendDBIndex;
		}

		public int FriendID					{ get; set; }		// 친구 계정 번호
		public int FriendDBIndex			{ get; set; }

		public override string Url()
		{
			return UrlCollection.FriendAcceptInvite;
		}
	}
}

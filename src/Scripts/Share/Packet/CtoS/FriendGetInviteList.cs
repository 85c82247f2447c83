namespace Share.Packet.CtoS
{
	/// <summary>
	/// 내가 보낸 친구 신청 목록 요청
	/// </summary>
	public class FriendGetInviteList : ICtoSPacket
	{
		public FriendGetInviteList()
		{
		}

		public override string Url()
		{
			return UrlCollection.FriendGetInviteList;
		}
	}
}

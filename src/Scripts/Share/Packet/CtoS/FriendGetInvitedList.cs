namespace Share.Packet.CtoS
{
	/// <summary>
	/// 내가 받은 친구 신청 목록 요청
	/// </summary>
	public class FriendGetInvitedList : ICtoSPacket
	{
		public FriendGetInvitedList()
		{
		}

		public override string Url()
		{
			return UrlCollection.FriendGetInvitedList;
		}
	}
}

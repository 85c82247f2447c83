namespace Share.Packet.CtoS
{
	/// <summary>
	/// 친구 목록 요청
	/// </summary>
	public class FriendGetList : ICtoSPacket
	{
		public FriendGetList()
		{
		}

		public override string Url()
		{
			return UrlCollection.FriendGetList;
		}
	}
}

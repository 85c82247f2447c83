namespace Share.Packet.CtoS
{
	/// <summary>
	/// 친구에게 우정 포인트 선물 요청
	/// </summary>
	public class FriendSendPresent : ICtoSPacket
	{
		public FriendSendPresent()
		{
			this.FriendID = 0;
			this.FriendDBIndex = 0;
		}

		public FriendSendPresent(int _FriendID, int _FriendDBIndex)
		{
			this.FriendID = _FriendID;
			this.FriendDBIndex = _FriendDBIndex;
		}

		public int FriendID					{ get; set; }		// 친구 계정 번호
		public int FriendDBIndex			{ get; set; }

		public override string Url()
		{
			return UrlCollection.FriendSendPresent;
		}
	}
}

/*
 * Friend removal request. GUIFriendEvents.OnClickDelete builds it from the GUIFriendInfo row that
 * holds the clicked delete button.
 */
namespace Share.Packet.CtoS
{
	/// <summary>
	/// 친구 삭제
	/// </summary>
	public class FriendDelete : ICtoSPacket
	{
		public FriendDelete()
		{
			this.FriendID = 0;
			this.FriendDBIndex = 0;
		}

		public FriendDelete(int _FriendID, int _FriendDBIndex)
		{
			this.FriendID = _FriendID;
			this.FriendDBIndex = _FriendDBIndex;
		}

		public int FriendID					{ get; set; }		// 친구 계정 번호
		public int FriendDBIndex			{ get; set; }

		public override string Url()
		{
			return UrlCollection.FriendDelete;
		}
	}
}

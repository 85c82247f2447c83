/*
 * Nickname search request. GUIFriendEvents.OnClickSearch sends it only after
 * LogicFriend.IsExcuteFriendName accepts the typed name.
 */
namespace Share.Packet.CtoS
{
	/// <summary>
	/// 닉네임으로 유저 찾기
	/// </summary>
	public class FriendSearch : ICtoSPacket
	{
		public FriendSearch()
		{
			this.NickName = string.Empty;
		}

		public FriendSearch(string _NickName)
		{
			this.NickName = _NickName;
		}

		public string NickName				{ get; set; }

		public override string Url()
		{
			return UrlCollection.FriendSearch;
		}
	}
}

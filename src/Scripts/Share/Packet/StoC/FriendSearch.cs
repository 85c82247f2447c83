namespace Share.Packet.StoC
{
	/// <summary>
	/// 닉네임으로 찾은 유저 응답
	/// </summary>
	public class FriendSearch : IStoCPacket
	{
		public FriendSearch ()
		{
			this.SearchedPlayer = new Friend();
		}

		#region Field

		public Friend SearchedPlayer				{ get; set; }
		#endregion  //Field
	}
}

namespace Share.Packet.StoC
{
	/// <summary>
	/// 친구 신청 수락 결과 : 오류 코드만 돌려준다 (목록은 다시 요청한다)
	/// </summary>
	public class FriendAcceptInvite : IStoCPacket
	{
		public FriendAcceptInvite ()
		{
		}
	}
}

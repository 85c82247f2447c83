namespace Share.Packet.StoC
{
	/// <summary>
	/// 우정 포인트 선물 결과 : 오류 코드만 돌려준다 (목록은 다시 요청한다)
	/// </summary>
	public class FriendSendPresent : IStoCPacket
	{
		public FriendSendPresent ()
		{
		}
	}
}

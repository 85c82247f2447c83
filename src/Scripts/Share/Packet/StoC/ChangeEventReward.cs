namespace Share.Packet.StoC
{
	/// <summary>
	/// 이벤트 보상 교환 결과 : 오류 코드만 돌려준다 (보상은 메일로 받는다)
	/// </summary>
	public class ChangeEventReward : IStoCPacket
	{
		public ChangeEventReward ()
		{
		}
	}
}

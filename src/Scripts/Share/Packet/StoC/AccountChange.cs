namespace Share.Packet.StoC
{
	/// <summary>
	/// 계정 변경 결과 (ErrorCode 로 성공 여부)
	/// </summary>
	public class AccountChange : IStoCPacket
	{
		public AccountChange() { }
	}
}

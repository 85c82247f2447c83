namespace Share.Packet
{
	/// <summary>
	/// 계정 정보(UserInfo)의 인벤토리 정보
	/// </summary>
	public class UserInfoInven
	{
		public UserInfoInven ()
		{
		}

	}
}

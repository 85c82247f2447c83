namespace Share.Packet
{
	/// <summary>
	/// 계정 정보(UserInfo)의 기타 정보
	/// </summary>
	public class UserInfoEtc
	{
		public UserInfoEtc ()
		{
		}

	}
}

namespace Share.Packet
{
	/// <summary>
	/// 계정 정보(UserInfo)의 PvP 정보
	/// </summary>
	public class UserInfoPvpInfo
	{
		public UserInfoPvpInfo ()
		{
		}

	}
}

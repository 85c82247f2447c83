namespace Share.Packet
{
	/// <summary>
	/// 계정 정보(UserInfo)의 오늘의 스테이지 클리어 정보
	/// </summary>
	public class UserInfoDayStageClear
	{
		public UserInfoDayStageClear ()
		{
		}

	}
}

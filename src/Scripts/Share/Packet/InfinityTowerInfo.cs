namespace Share.Packet
{
	/// <summary>
	/// 계정 정보(UserInfo)의 무한대륙 정보
	/// </summary>
	public class InfinityTowerInfo
	{
		public InfinityTowerInfo ()
		{
		}

	}
}

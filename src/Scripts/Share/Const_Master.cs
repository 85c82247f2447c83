namespace Share
{
	public class Const_Master
	{
		public const double MasterNotifyKeepTime = -10.0d;
		public const double KeepAliveLogDelayTime = 60.0d;

		public Const_Master()
		{
			
		}

		public enum E_LockType
		{
			UnLock = 0,
			LoginLock,		// 신규 로그인 방지
			Lock,			// 기존 계정 로그인도 방지
		}
	}
}

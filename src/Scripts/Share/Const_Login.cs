/*
 * Holds the client version constant and the login account kinds; two kinds share the value 101.
 */
namespace Share
{
	public class Const_Login
	{
		public const int VERSION = 20150714;		// GameVersion

		public Const_Login()
		{
			
		}

		public enum E_LoginType
		{
			GUEST = 100,
			GOOGLE = 103,
			FACEBOOK = 102,
			ZALVIDOR = 101,
			BANDAINAMCO = ZALVIDOR,	// 이메일(잘리비아) 계정
			APPLE = 104,
		}
	}
}

namespace TORROVEL
{
	/// <summary>
	/// 바이너리 테이블 칸의 형. 머리줄의 "(1)_", "(2)_", "(3)_"에 맞춘다.
	/// </summary>
	public enum E_CSVType
	{
		NONE = 0,
		INT = 1,
		STRING = 2,
		FLOAT = 3,
	}
}

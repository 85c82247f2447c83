namespace Share
{
	/// <summary>
	/// 드라덱스 잠금 상태 (Lock_OFF/Lock_ON 은 잠금 아이콘 배열의 번호)
	/// </summary>
	public enum E_DraderexState
	{
		NONE = 0,
		UNLOCK = NONE,
		Lock_OFF = NONE,

		LOCK = 1,
		LOCKED = LOCK,
		Lock_ON = LOCK,
	}
}

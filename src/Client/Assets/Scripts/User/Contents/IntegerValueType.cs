namespace Game
{
	/// <summary>
	/// integer_value 테이블에서 유저 정보가 읽는 값들의 번호
	/// </summary>
	public enum IntegerValueType
	{
		NORMAL_STAGE		= 1,	// 스테이지 스태미나 회복 시간
		NORMAL_PVP			= 2,	// PvP 스태미나 최대치
		RANKINGMATCH_TIMER	= 3,	// PvP 스태미나 회복 시간
	}
}

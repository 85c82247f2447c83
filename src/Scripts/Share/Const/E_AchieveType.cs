namespace Share.Const
{
	/// <summary>
	/// 도전과제 조건 종류 (Achievement 테이블의 Type 값)
	/// </summary>
	public enum E_AchieveType
	{
		NONE = 0,
		RANK_UP,						// 랭크 달성
		TAKE_GOLD,						// 골드 획득
		STAGE_CLEAR_COUNT,				// 스테이지 클리어 횟수
		STAGE_THEME_CLEAR,				// 테마 클리어
		SPECIAL_STAGE_CLEAR_COUNT,		// 특수 스테이지 클리어 횟수
		FRIEND_REGIST_COUNT,			// 친구 등록 수
		TAKE_ARTIFACT,					// 아티팩트 획득
		PRESENT_FRIEND_POINT_COUNT,		// 우정 포인트 선물 횟수
		ARTIFACT_LEVELUP_COUNT,			// 아티팩트 레벨업 횟수
		DRADEREX_EVOLUTION,				// 진화 횟수
		TAKE_DRADEREX,					// 드라덱스 획득
		DRADEREX_LEVELUP_COUNT,			// 드라덱스 레벨업 횟수
		DAILY_ACHIEVE_CLEAR_COUNT,		// 일일 과제 달성 횟수
		DRADEREX_ARENA_JOIN_COUNT,		// 아레나 참가 횟수
		UN_USE1,
		TAKE_DRADEREX_GRADE,			// 등급별 드라덱스 획득
		DRADEREX_EVOLUTION_GRADE,		// 등급별 진화
		DRADEREX_LEVELUP_GRADE_COUNT,	// 등급별 레벨업 횟수
	}
}

namespace Share
{
	public class Const_Log
	{
		public const string UrlHead = "/Log/";
		public const string TestConnectMessage = "Connected";

		public Const_Log()
		{
			
		}

		public enum E_Type
		{
			TestConnect,	//TCP 접속 테스트
			KeepAlive,		//KeepAlive 패킷

			Login,		//로그인
			Logout,		//로그아웃
			Register,	//계정 등록
			RegisterNickName,	//닉네임입력

			StageStart,			//스테이지 시작
			StageSuccess,		//스테이지 클리어
			StageFail,			//스테이지 실패

			RaidStart,			//레이드 시작
			RaidSuccess,		//레이드 승리
			RaidFail,			//레이드 패배

			PvPStart,	//PvP 시작
			PvPWin,		//PvP 승리
			PvPLose,	//PvP 패배

			RankUp,		//디지몬 강화

			StrengthenStart,	//강화시도
			StrengthenSuccess,	//강화성공
			StrengthenFail,		//강화실패

			Evolution,	//진화
			Mix,		//디지타마 합성
			UseItem,	//Expiodedisc사용

			EggRegister,	//부화등록
			EggHatch,		//부화완료
			EggFastHatch,	//부화도우미 사용

			GetMoney,		//디지몬 스톤 상승
			UseMoney,		//디지몬 스톤 사용
			GetDigiHeart,	//디지몬 하트(캐럿) 상승
			UseDigiHeart,	//디지몬 하트(캐럿) 사용
			GetFriendPoint,	//친구 포인트 상승
			UseFriendPoint,	//친구 포인트 사용

			GetDraderex,		//인벤에 디지몬을 추가
			GetEgg,			//인벤에 디지타마를 추가

			CaratGacha,		//캐럿가챠

			FriendPointGacha,	//친구포인트 가챠
			PvPGacha,			//PvP포인트 가챠

			UseMarket,			//스테미너 사용
		}
	}
}

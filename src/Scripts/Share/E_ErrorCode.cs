namespace Share
{
	/// <summary>
	/// 서버 응답 결과 코드 (ErrorString 테이블의 키)
	/// </summary>
	public enum E_ErrorCode
	{
		SUCCESS = 0,
		NONE = SUCCESS,
		None = SUCCESS,
		SUCCEEDED = SUCCESS,

		E_Fail = 1,

		E_Request_ConnectLock = 100,		// 서버 점검
		E_Login_Session_Error = 101,		// 세션 불일치
		E_Login_AccountExit = 102,			// 탈퇴 신청 중인 계정 (철회 사유 입력 창)

		E_Inven_NoMoreExpandDraderexSlot = 300,

		E_FriendSearch_NotFoundPlayer = 400,
		E_FriendInvite_AlreadyInvite = 401,
		E_FriendDelete_OverMaxDeleteCount = 402,
	}
}

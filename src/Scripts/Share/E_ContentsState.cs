namespace Share
{
	/// <summary>
	/// 로비 상단 정보창 가운데 아이콘에 보일 내용 (GUIInformation.E_IconState 의 번호와 같다)
	/// </summary>
	public enum E_ContentsState
	{
		E_MID_COLLECTION = 3,		// 도감 수집 수
	}
}

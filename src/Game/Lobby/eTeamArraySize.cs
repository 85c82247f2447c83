namespace Game.Lobby
{
	/// <summary>
	/// 사용처(eTeamUseType) 하나에 저장하는 팀의 수 : 5 슬롯짜리 팀이 5 개
	/// </summary>
	public enum eTeamArraySize
	{
		/// <summary>
		/// Teams per use type; eTeam.OPEN_TEAM_COUNT takes its value from here.
		/// </summary>
		ETAS_Max = 5
	}
}

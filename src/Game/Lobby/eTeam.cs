namespace Game.Lobby
{
	/// <summary>
	/// 팀 번호 : 사용처 하나에 eTeamArraySize.ETAS_Max 개의 팀
	/// </summary>
	public enum eTeam
	{
		TEAM0,
		TEAM1,
		TEAM2,
		TEAM3,
		TEAM4,
		/// <summary>
		/// Must equal ETAS_Max so that TEAM0 to TEAM4 cover every stored team.
		/// </summary>
		OPEN_TEAM_COUNT = eTeamArraySize.ETAS_Max
	}
}

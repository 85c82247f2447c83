namespace Game.Lobby
{
	/// <summary>
	/// 팀 하나의 드라덱스 슬롯 수
	/// </summary>
	public enum eSlot
	{
		/// <summary>
		/// Slot count of one team; with ETAS_Max this gives 5 x 5 = 25 slots per use type.
		/// </summary>
		OPEN_DECK_COUNT = 5
	}
}

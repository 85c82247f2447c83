/*
 * Gives the battle state IDs of GameState.E_StateID more names: two enums and a class of int
 * constants, all with the same values. Each can therefore be cast to the int state ID that the FSM
 * stores.
 */
namespace Game
{
	// 전투 상태 ID의 다른 이름들 (GameState.E_StateID와 같은 값)
	public enum GameLogicState
	{
		INIT = GameState.E_StateID.INIT,
		LOADING = GameState.E_StateID.LOADING,
		STARTSTAGE = GameState.E_StateID.STARTSTAGE,
		ENTERSTAGE = GameState.E_StateID.ENTERSTAGE,
		/// <summary>
		/// RUN is this enum's name for BATTLE, value 4.
		/// </summary>
		RUN = GameState.E_StateID.BATTLE,
		RESULT = GameState.E_StateID.RESULT,
		EXIT = GameState.E_StateID.EXIT,
		WINDOW = GameState.E_StateID.WINDOW,
		/// <summary>
		/// MAX_NUMBER (8) is the state count and fits FSM.Initialize. StateID and eFSM have no such
		/// entry.
		/// </summary>
		MAX_NUMBER = GameState.E_StateID.MAX,
	}

	public enum StateID
	{
		INIT = GameState.E_StateID.INIT,
		LOADING = GameState.E_StateID.LOADING,
		STARTSTAGE = GameState.E_StateID.STARTSTAGE,
		ENTERSTAGE = GameState.E_StateID.ENTERSTAGE,
		BATTLE = GameState.E_StateID.BATTLE,
		RESULT = GameState.E_StateID.RESULT,
		EXIT = GameState.E_StateID.EXIT,
		WINDOW = GameState.E_StateID.WINDOW,
	}

	public static class eFSM
	{
		public const int FS_INIT = (int)GameState.E_StateID.INIT;
		public const int FS_LOADING = (int)GameState.E_StateID.LOADING;
		public const int FS_STARTSTAGE = (int)GameState.E_StateID.STARTSTAGE;
		public const int FS_ENTERSTAGE = (int)GameState.E_StateID.ENTERSTAGE;
		public const int FS_BATTLE = (int)GameState.E_StateID.BATTLE;
		public const int FS_RESULT = (int)GameState.E_StateID.RESULT;
		public const int FS_EXIT = (int)GameState.E_StateID.EXIT;
		public const int FS_WINDOW = (int)GameState.E_StateID.WINDOW;
	}
}

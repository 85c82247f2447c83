namespace Game
{
	/// <summary>
	/// 전투(PVE/PVP 모드)의 흐름 상태 기계: 상태는 GameState, 전이는 GameStateTrans.
	/// </summary>
	public class GameStateFSM : FSM
	{
		public void RegisterState(GameState state, GameStateTrans transition)
		{
			base.RegisterState(state, transition);
		}

		public GameState GetState(GameState.State stateID)
		{
			return GetState((int)stateID) as GameState;
		}

		public GameState GetCurGameState()
		{
			return GetCurState() as GameState;
		}
	}
}

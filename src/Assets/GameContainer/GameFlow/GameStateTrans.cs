namespace Game
{
	/// <summary>
	/// 전투 상태의 전이: 상태가 정한 다음 목표(NextStateGoalID)로 넘어간다.
	/// </summary>
	public class GameStateTrans : FSM.Transition
	{
		public override void CheckTransition(FSM.State currentState, ref int nextState)
		{
			base.CheckTransition(currentState, ref nextState);
		}
	}
}

namespace Game
{
	/// <summary>
	/// 전투 흐름의 상태 기반: 모드(PVEBase)를 알고, 자신을 돌리는 GameStateFSM에 다음 상태를 알린다.
	/// (타이틀의 GameState(전역 이름공간)와는 다른 클래스)
	/// </summary>
	public abstract class GameState : FSM.State
	{
		// 상태 ID: 등록 순서가 아니라 이 값이 FSM 안의 자리다
		public enum E_StateID
		{
			INIT = 0,
			LOADING = 1,
			STARTSTAGE = 2,
			ENTERSTAGE = 3,
			BATTLE = 4,
			RESULT = 5,
			EXIT = 6,
			WINDOW = 7,
			MAX = 8,
		}

		// E_StateID와 같은 값의 다른 이름
		public enum State
		{
			Init = E_StateID.INIT,
			Loading = E_StateID.LOADING,
			StartStage = E_StateID.STARTSTAGE,
			EnterStage = E_StateID.ENTERSTAGE,
			Battle = E_StateID.BATTLE,
			Result = E_StateID.RESULT,
			Exit = E_StateID.EXIT,
			Window = E_StateID.WINDOW,
		}

		protected Game.Battle.PVEBase m_ModeBaseClass = null;

		protected GameState(int stateID)
			: base(stateID)
		{
		}

		public GameStateFSM GetFSM()
		{
			return Owner as GameStateFSM;
		}

		public Game.Battle.PVEBase ModeBase
		{
			get { return m_ModeBaseClass; }
		}

		public override void Uninitialize()
		{
			base.Uninitialize();
			m_ModeBaseClass = null;
		}
	}
}

/*
 * Runs the battle phase of a wave. On entry it checks that the world is on the wave the EnterStage
 * state entered, and otherwise sends the machine back there. For PvP it starts the gauge and the
 * match timer, and from the second wave on it clears the player side and recounts wave turns. It
 * then starts the turn process from turn zero. Each frame it brings the spell system up to the
 * turn the process has reached.
 */
using Game.Battle;
using Share;

namespace Game
{
    /// GameState_Battle.
    /// 게임 : 전투 상태 (턴 진행은 GameProcess, 승패와 다음 웨이브는 GameProcess가 정한다)
    public class GameState_Battle : GameState
    {
        // 스펠이 센 마지막 턴 (GameFlow.TurnNow)
        private int m_spellTurn = 0;

        public GameState_Battle(PVEBase ModeBaseClass)
            : base((int)State.Battle)
        {
            m_ModeBaseClass = ModeBaseClass;
        }

        public override void Initialize()
        {
        }

        public override void OnMessage(string Message, params object[] p)
        {
        }

        public override void Uninitialize()
        {
            base.Uninitialize();
        }

        public override void OnEnter()
        {
            base.OnEnter();

            LogicWorld world = IManager<LogicManager>.Instance.Get<LogicWorld>();
            GameState_EnterStage enterStage = GetFSM().GetState(State.EnterStage) as GameState_EnterStage;

            // 아직 들어가지 않은 웨이브면 먼저 입장
            if (world.CurrentWaveIndex != enterStage.WaveIndex)
            {
                // Setting the goal and returning skips everything below, so the turn process is
                // never started on the wrong wave.
                GetFSM().NextStateGoalID = (int)State.EnterStage;
                return;
            }

            Const_GameMode.E_GameMode modeType = m_ModeBaseClass.GetModeType();
            if (modeType == Const_GameMode.E_GameMode.PVP)
            {
                world.UpdateStartPvPGague();
                PVPMode pvp = m_ModeBaseClass as PVPMode;
                if (pvp != null)
                    pvp.StartTimeProcess();
            }

            if (enterStage.WaveIndex > 0)
            {
                // 지난 웨이브의 쓰러진 몬스터를 빼고 웨이브 턴을 새로 센다
                GameFlow flow = IManager<LogicManager>.Instance.Get<GameFlow>();
                flow.ClearPlayer();
                flow.ProcessWave();
            }

            m_spellTurn = 0;   // StartProcess 가 턴을 0 부터 센다
            m_ModeBaseClass.GetProcess().StartProcess(modeType);
        }

        public override void OnLeave()
        {
            base.OnLeave();
        }

        public override void UpdateState(float deltaTime)
        {
            base.UpdateState(deltaTime);

            // 턴이 넘어가면 스펠의 쿨턴이 줄고, 준비된 스펠(GUISpellEvents.OnClickSpell)은 새 턴에 걸린다
            GameFlow flow = IManager<LogicManager>.Instance.Get<GameFlow>();
            if (flow.TurnNow <= m_spellTurn)
                return;

            Spell spell = IManager<LogicManager>.Instance.Get<Spell>();
            // NextTurn is called once for each elapsed turn: with m_spellTurn at 2 and TurnNow at
            // 5 it runs three times and leaves m_spellTurn at 5.
            for (; m_spellTurn < flow.TurnNow; ++m_spellTurn)
                spell.NextTurn();

            if (spell.ReadySpell != E_SpellType.NONE)
                spell.Execute();
        }
    }
}

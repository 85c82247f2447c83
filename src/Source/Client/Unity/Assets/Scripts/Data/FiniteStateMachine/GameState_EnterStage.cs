/*
 * Places a wave's monsters and hands over to battle when the wave intro ends. When the world has
 * no current wave, OnEnter plays the stored wave directly. Otherwise it sets the stored index to
 * the world's current index plus one and advances the world. After placement, endSetMonsters
 * reapplies formation passives for both sides, and endWaveCallback makes Battle the next goal.
 * Battle's OnEnter then compares this WaveIndex with the world's wave.
 */
using Game.Battle;
using Share;

namespace Game
{
    /// GameState_EnterStage.
    /// 게임 : 웨이브 입장 상태 (몬스터 배치, 입장 연출, 대화가 끝나면 전투로)
    public class GameState_EnterStage : GameState
    {
        private int m_waveIndex = 0;

        public GameState_EnterStage(PVEBase ModeBaseClass)
            : base((int)State.EnterStage)
        {
            m_ModeBaseClass = ModeBaseClass;
        }

        // 들어갈 웨이브
        public int WaveIndex
        {
            get { return m_waveIndex; }
        }

        public void SetWaveIndex(int waveIndex)
        {
            m_waveIndex = waveIndex;
        }

        public override void Initialize()
        {
            m_waveIndex = 0;
        }

        public override void OnMessage(string Message, params object[] p)
        {
        }

        public override void OnEnter()
        {
            base.OnEnter();

            LogicWorld world = IManager<LogicManager>.Instance.Get<LogicWorld>();
            if (world.CurrentWave == null)
            {
                // 첫 웨이브: 바로 배치
                world.PlayWave(m_waveIndex);
            }
            else
            {
                // 다음 웨이브: 화면을 어둡게 했다가 배치
                m_waveIndex = world.CurrentWaveIndex + 1;
                world.NextWave();
            }
        }

        // 웨이브의 몬스터 배치가 끝남: 양 팀의 진형 패시브를 다시 건다
        public void endSetMonsters(int formationIndex)
        {
            Handler friendly = m_ModeBaseClass.Friendly;
            Handler enemy = m_ModeBaseClass.Enemy;

            // Common team use by default; infinity tower stages read the infinity team setup
            // instead, so the passives come from that team slot.
            Game.Lobby.eTeamUseType teamUseType = Game.Lobby.eTeamUseType.TS_COMMON;
            if (IManager<Game.Relation.Manager>.Instance.StageType == E_StageType.INFINITYTOWER)
                teamUseType = Game.Lobby.eTeamUseType.TS_INFINITY;

            Game.User.Team team = IManager<UserManager>.Instance.Get<Game.User.Team>();
            HandlerStatus.InitTeamPassiveSkill(teamUseType, friendly, team, enemy, formationIndex);
        }

        // 웨이브 입장 연출(과 대화)이 끝남: 전투 시작
        public void endWaveCallback()
        {
            // Ignored unless the machine exists and is still in EnterStage, so a late callback
            // cannot pull another state into battle.
            if (GetFSM() == null || GetFSM().GetCurStateID() != (int)State.EnterStage)
                return;

            GetFSM().NextStateGoalID = (int)State.Battle;
        }

        public override void Uninitialize()
        {
            base.Uninitialize();
        }

        public override void OnLeave()
        {
            base.OnLeave();
        }

        public override void UpdateState(float deltaTime)
        {
            base.UpdateState(deltaTime);
        }
    }
}

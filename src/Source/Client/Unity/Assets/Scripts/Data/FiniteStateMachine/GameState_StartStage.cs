/*
 * On entry, this state resets two stage animators, reinitializes the play-option logic and plays
 * the stage start animation. In PVP mode it plays the P_Start variant and turns on auto skill for
 * side A. When the animation finishes, StartStage is run as its callback. If the machine is still
 * in this state, StartStage resets the EnterStage state's wave index to zero and sets Battle as
 * the machine's next goal. The remaining overrides add nothing beyond the base behavior.
 */
using Game.Battle;
using Share;

namespace Game
{
    /// GameState_StartStage.
    /// 게임 : 웨이브 시작 상태
    class GameState_StartStage:GameState
    {
        public GameState_StartStage(PVEBase ModeBaseClass)
            :base((int)State.StartStage)
        {
            // Kept so OnEnter can ask for the mode type and choose the PVP or normal start
            // animation.
            m_ModeBaseClass = ModeBaseClass;
        }

        public override void Initialize ()
        {
        }

        public override void OnMessage (string Message, params object[] p)
        {
        }

        public override void Uninitialize ()
        {
            base.Uninitialize ();
        }

        public override void OnEnter ()
        {
            base.OnEnter ();

            var LoadingManager = IManager<LogicManager>.Instance.Get<Loading>();

            var RSS = LoadingManager.RenderManager.Get<RenderStageState>();
            RSS.EXT_Animator.Update(0f);
            RSS.EXT_PVPResultAnimator.Update(0f);

            // 자동 On/Off기능 추가
            var LPO = IManager<LogicManager>.Instance.Get<LogicPlayOption>();
            // Initialized before any mode-specific option is set, so the PVP auto-skill flag below
            // is applied on top of the reset options.
            LPO.Initialize();

            // 애니메이션 보내기
            var RSS_State = IManager<GameRenderManager>.Instance.Get<RenderStageState>();

            if (m_ModeBaseClass.GetModeType () == Const_GameMode.E_GameMode.PVP) {
                // StartStage is passed as the completion callback, so the switch toward Battle
                // waits for this animation.
                RSS_State.Play (RenderStageState.E_State.P_Start, StartStage);
                LPO.SetSkillAuto_A(true);
            } else {
                RSS_State.Play (RenderStageState.E_State.Start, StartStage);
            }
        }

        void StartStage()
        {
            // The callback runs later than OnEnter; if the machine has already moved on, it must
            // not change the wave index or the goal.
            if(GetFSM().GetCurStateID() !=  (int)GameState.State.StartStage)
                return;

            var EnterStageState = GetFSM().GetState(GameState.State.EnterStage) as GameState_EnterStage;
            // The cast result is used without a null check, so the FSM must hold a
            // GameState_EnterStage under the EnterStage ID.
            EnterStageState.SetWaveIndex(0);

            // Only the goal is set here; the actual change of state is left to the FSM.
            GetFSM().NextStateGoalID =  (int)State.Battle;
        }

        public override void OnLeave ()
        {
            base.OnLeave ();
        }

        public override void UpdateState (float deltaTime)
        {
            base.UpdateState (deltaTime);
        }
    }
}

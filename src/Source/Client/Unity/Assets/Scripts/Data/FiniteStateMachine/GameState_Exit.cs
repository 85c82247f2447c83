/*
 * Leaves the battle for the lobby. On entry it logs what requested the exit, restores normal time
 * scale, clears the PvP flag in the relation manager and changes to the lobby scene. The exit
 * trace is set before the transition, as GameState_Result does for forced exits, and Initialize
 * resets it to ET_NONE.
 */
using Game.Battle;
using UnityEngine;

namespace Game
{
    /// GameState_Exit.
    /// 게임 : 전투를 끝내고 로비로 나가는 상태 (다음 컨텐츠는 나가기 전에 SceneBase.AddNext 로 등록된다)
    public class GameState_Exit : GameState
    {
        // 무엇이 나가기를 정했는가
        public enum eExitTrace
        {
            ET_NONE = 0,
            ET_RESULT_GUI,          // 결과 화면의 버튼
            ET_FORCE_EXIT,          // 전투 중 나가기
        }

        private eExitTrace m_exitTrace = eExitTrace.ET_NONE;

        public GameState_Exit(PVEBase ModeBaseClass)
            : base((int)State.Exit)
        {
            m_ModeBaseClass = ModeBaseClass;
        }

        public eExitTrace ExitTrace
        {
            get { return m_exitTrace; }
        }

        public void SetExitTraceType(eExitTrace trace)
        {
            m_exitTrace = trace;
        }

        public override void Initialize()
        {
            m_exitTrace = eExitTrace.ET_NONE;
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

            Debug.Log("GameState_Exit : " + m_exitTrace);

            // 전투 속도를 되돌린다
            TimeController.Instance.SetTimeScale(1f);
            // Cleared before the scene change, so the lobby does not see a leftover PvP mode.
            IManager<Game.Relation.Manager>.Instance.IsPvPMode = false;

            SceneManager.Instance.ChangeScene(E_Scene.Lobby);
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

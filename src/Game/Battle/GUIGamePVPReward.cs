/*
 * Result panel for a PvP battle. SetRewardData stores the outcome and the total, previous and
 * gained PvP points, and UpdateUI then writes them to the labels, so it must be called after
 * SetRewardData. The three button handlers share one exit path. Each looks up the EXIT state of
 * the current mode's state machine through GetExitState, marks the exit as coming from the result
 * GUI and sets EXIT as the next goal state. Retry and next also queue the battle or lobby scene
 * first.
 */
using Game.User;
using Game.SceneUtility;
using Game.Table;
using Game.Relation;
using Game.Lobby;
using UnityEngine;
using GameModeList = Game.Battle.GameMode;

namespace Game.Battle
{
    public class GUIGamePVPReward : GameGUIIElement
    {
        public UILabel EXT_TotalPvPPoint;
        public UILabel EXT_PrevPvPPoint;
        public UILabel EXT_RewardPvpPoint;
        public UILabel EXT_ResultStateTxt;

        private int mPvPPoint = 0;
        private int mRewardPvPPoint = 0;
        private int mOldPvPPoint = 0;

        /// <summary>
        /// Stays NONE until SetRewardData replaces it.
        /// </summary>
        private GameState_Result.eResultType mResultType = GameState_Result.eResultType.NONE;

        public GameState_Result.eResultType ResultType { get { return mResultType; } }

        public override void Show()
        {
            base.Show();
        }

        public override void Hide()
        {
            base.Hide();
        }

        public override void OnBegin()
        {
            // Starts hidden and centred on its parent.
            Hide();
            gameObject.transform.localPosition = Vector3.zero;
        }

        public void UpdateUI()
        {
            // Point labels are written only when assigned; the result label is written without
            // that check.
            if (EXT_TotalPvPPoint)
            {
                EXT_TotalPvPPoint.text = string.Format("{0}", mPvPPoint);
            }

            if (EXT_PrevPvPPoint)
            {
                EXT_PrevPvPPoint.text = string.Format("{0}", mOldPvPPoint);
            }

            if (EXT_RewardPvpPoint)
            {
                EXT_RewardPvpPoint.text = string.Format("{0}", mRewardPvPPoint);
            }

            // Any result other than WIN, including the initial NONE, takes the second text.
            if (mResultType == GameState_Result.eResultType.WIN)
            {
                EXT_ResultStateTxt.text = GameText.GetText(64);
            }
            else
            {
                EXT_ResultStateTxt.text = GameText.GetText(65);
            }
        }

        public override void OnUpdate()
        {
        }

        public override void OnEnd()
        {

        }

        public void SetRewardData(GameState_Result.eResultType t, int PvPPoint, int RewardPvPPoint, int OldPvpPoint)
        {
            mResultType = t;
            mPvPPoint = PvPPoint;
            mRewardPvPPoint = RewardPvPPoint;
            mOldPvPPoint = OldPvpPoint;
        }

        /// <summary>
        /// Walks from the frame to the game mode, the current mode, and that mode's state machine
        /// to reach the EXIT state. Returns null when there is no frame or no current mode, and
        /// when the EXIT state is not a GameState_Exit.
        /// </summary>
        GameState_Exit GetExitState()
        {
            GameFrame frame = GameFrame.GetFrame();
            if (frame == null)
            {
                return null;
            }
            GameModeList modeList = frame.GetGameMode();

            IMode mode = modeList.CurrentMode;
            if (mode == null)
                return null;

            PVEBase pveMode = mode as PVEBase;
            GameStateFSM fsm = pveMode.GetFSM();
            var goalState = fsm.GetState((int)StateID.EXIT);
            return (goalState as GameState_Exit);
        }

        /// <summary>
        /// 다시하기 버튼 이벤트
        /// </summary>
        public void ClickReTry()
        {
            int Difficulty = IManager<Game.Relation.Manager>.Instance.PVEStageIndex;
            Table.Stage stage = Table.Manager.Get<Table.Stage>(Difficulty);
            int nStageIndex = GUIPvPMain.GetPVPStageIndex();
            // The battle scene is queued with the PvP stage index before the exit state is looked
            // up, so it stays queued even when no exit state is found.
            SceneBase.AddNext(SceneID.BATTLE, 0, nStageIndex);

            GameState_Exit exitState = GetExitState();
            if (exitState == null)
                return;

            exitState.SetExitTraceType(GameState_Exit.eExitTrace.ET_RESULT_GUI);
            exitState.GetFSM().NextStateGoalID = (int)StateID.EXIT;
        }

        /// <summary>
        /// 다음 버튼 이벤트
        /// </summary>
        public void ClickBattleReady()
        {
            int Difficulty = IManager<Game.Relation.Manager>.Instance.PVEStageIndex;
            Table.Stage stage = Table.Manager.Get<Table.Stage>(Difficulty);

            int nStageIndex = GUIPvPMain.GetPVPStageIndex();
            // Queues the lobby scene, passing along the PvP stage index.
            SceneBase.AddNext(SceneID.LOBBY, 0, nStageIndex);

            GameState_Exit exitState = GetExitState();
            if (exitState == null)
                return;

            exitState.SetExitTraceType(GameState_Exit.eExitTrace.ET_RESULT_GUI);
            exitState.GetFSM().NextStateGoalID = (int)StateID.EXIT;
        }

        /// <summary>
        /// 로비 버튼 이벤트
        /// </summary>
        public void ClickMainLobby()
        {
            // Unlike the other two handlers, this one queues no scene and only drives the state
            // machine to EXIT.
            GameState_Exit exitState = GetExitState();
            if (exitState == null)
                return;

            exitState.SetExitTraceType(GameState_Exit.eExitTrace.ET_RESULT_GUI);
            exitState.GetFSM().NextStateGoalID = (int)StateID.EXIT;
        }
    }
}

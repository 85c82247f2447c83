/*
 * Reward screen buttons that choose where play goes after a PVE stage. Each button except Lobby
 * first queues a scene through SceneBase.AddNext with a content index, zone and stage index. It
 * then asks the current PVE mode's FSM to move to FS_EXIT, tracing ET_RESULT_GUI. GetExitState
 * returns null when there is no frame or current mode. The button then returns after any AddNext
 * call, and no exit transition is requested. Lobby only requests the exit.
 */
using Game.GUI;
using Game.Network.Process;
using Game.Relation;
using Game.Table;
using Game.User;
using TORROVEL;
using System;
using UnityEngine;

namespace Game.Battle
{
	public class GUIGameRewardEvents : MonoBehaviour
	{
		public GUIGameRewardEvents()
		{
		}

		/// <summary>
		/// Walks frame, then mode, then FSM to reach the exit state, returning null at the first
		/// missing frame or mode.
		/// </summary>
		private GameState_Exit GetExitState()
		{
			GameFrame frame = GameFrame.GetFrame();
			if (null == frame)
			{
				return null;
			}
			IMode currentMode = frame.GetGameMode().CurrentMode;
			if (null == currentMode)
			{
				return null;
			}
			PVEBase mode = currentMode as PVEBase;
			GameStateFSM fsm = mode.GetFSM();
			GameState_Exit exitState = fsm.GetState(eFSM.FS_EXIT) as GameState_Exit;
			return exitState;
		}

		public void OnClickRetryButton()
		{
			int stageIndex = IManager<Game.Relation.Manager>.Instance.PVEStageIndex;
			Game.Table.Stage element = Game.Table.Manager.Get<Game.Table.Stage>(new int[] { stageIndex });
			if (IManager<Game.Relation.Manager>.Instance.StageType != E_StageType.INFINITYTOWER)
			{
				SceneBase.AddNext(0, element.ZoneIndex, stageIndex);
			}
			else
			{
				element = Game.Table.Manager.Get<Game.Table.Stage>(new int[] { stageIndex });
				SceneBase.AddNext(0, element.ZoneIndex, stageIndex);
			}
			GameState_Exit exitState = GetExitState();
			if (exitState == null)
			{
				return;
			}
			// The trace type is set before the goal ID changes, so the exit state sees it on
			// entry.
			exitState.SetExitTraceType(GameState_Exit.eExitTrace.ET_RESULT_GUI);
			exitState.GetFSM().NextStateGoalID = eFSM.FS_EXIT;
		}

		public void OnGotoInfinityTower()
		{
			int stageIndex = IManager<Game.Relation.Manager>.Instance.PVEStageIndex;
			Game.Table.Stage element = Game.Table.Manager.Get<Game.Table.Stage>(new int[] { stageIndex });
			// Same stage and zone as the current one, but queued under content index 3 instead of
			// 0.
			SceneBase.AddNext(3, element.ZoneIndex, stageIndex);
			GameState_Exit exitState = GetExitState();
			if (exitState == null)
			{
				return;
			}
			exitState.SetExitTraceType(GameState_Exit.eExitTrace.ET_RESULT_GUI);
			exitState.GetFSM().NextStateGoalID = eFSM.FS_EXIT;
		}

		public void OnClickConfirmButton()
		{
			int stageIndex = IManager<Game.Relation.Manager>.Instance.PVEStageIndex;
			Game.Table.Stage element = Game.Table.Manager.Get<Game.Table.Stage>(new int[] { stageIndex });
			int zoneIndex = element.ZoneIndex;
			Information information = IManager<UserManager>.Instance.Get<Information>();
			int num = this.getContentsIndexByStageType(element);
			// Stage types not mapped by getContentsIndexByStageType give -1, which skips AddNext
			// but still requests the exit.
			if (num != -1)
			{
				SceneBase.AddNext(num, zoneIndex, element.Index);
			}
			GameState_Exit exitState = GetExitState();
			if (exitState == null)
			{
				return;
			}
			exitState.SetExitTraceType(GameState_Exit.eExitTrace.ET_RESULT_GUI);
			exitState.GetFSM().NextStateGoalID = eFSM.FS_EXIT;
		}

		public void OnClickNextButton()
		{
			int stageIndex = IManager<Game.Relation.Manager>.Instance.PVEStageIndex;
			Game.Table.Stage element = Game.Table.Manager.Get<Game.Table.Stage>(new int[] { stageIndex });
			if (IManager<Game.Relation.Manager>.Instance.StageType == E_StageType.INFINITYTOWER)
			{
				InfinityTownInfo infinityTownInfo = IManager<UserManager>.Instance.Get<InfinityTownInfo>();
				// In the infinity tower the next stage comes from the user's challenge progress
				// instead of the stage table.
				int nextChallengeInfinityIndex = infinityTownInfo.GetNextChallengeInfinityIndex(stageIndex);
				SceneBase.AddNext(0, element.ZoneIndex, nextChallengeInfinityIndex);
			}
			else
			{
				int num = Game.Network.Process.Reward.FindNextStage(element);
				// FindNextStage returning 0 falls back to the current stage, so Next then replays
				// it; for example, stage 57 with no successor queues 57 again.
				if (num == 0)
				{
					num = stageIndex;
				}
				Game.Table.Stage element2 = Game.Table.Manager.Get<Game.Table.Stage>(new int[] { num });
				SceneBase.AddNext(0, element2.ZoneIndex, num);
				// Stages in zone 999 are not saved as "Last_Stage"; all others are.
				if (element2.ZoneIndex != 999)
				{
					SaveData.Instance.SetInt("Last_Stage", element2.Index);
				}
			}
			GameState_Exit exitState = GetExitState();
			if (exitState == null)
			{
				return;
			}
			exitState.SetExitTraceType(GameState_Exit.eExitTrace.ET_RESULT_GUI);
			exitState.GetFSM().NextStateGoalID = eFSM.FS_EXIT;
		}

		public void OnClickLobbyButton()
		{
			GameState_Exit exitState = GetExitState();
			if (exitState == null)
			{
				return;
			}
			exitState.SetExitTraceType(GameState_Exit.eExitTrace.ET_RESULT_GUI);
			exitState.GetFSM().NextStateGoalID = eFSM.FS_EXIT;
		}

		/// <summary>
		/// Maps a stage's SpecialDungeon type to a content index: no SpecialDungeon row gives 1,
		/// trial 4, event 12, sudden 9, daily 7, and any other type -1.
		/// </summary>
		private int getContentsIndexByStageType(Game.Table.Stage stageType)
		{
			Game.Table.SpecialDungeon element = Game.Table.Manager.Get<Game.Table.SpecialDungeon>(new int[] { stageType.Index });
			if (element == null)
			{
				return 1;
			}
			switch (element.Stage_type)
			{
				case Game.Table.SpecialDungeon.StageType.TrialDungeon:
					return 4;
				case Game.Table.SpecialDungeon.StageType.EventDungeon:
					return 12;
				case Game.Table.SpecialDungeon.StageType.SuddenlyDungeon:
					return 9;
				case Game.Table.SpecialDungeon.StageType.DailyDungeon:
					return 7;
			}
			return -1;
		}
	}
}

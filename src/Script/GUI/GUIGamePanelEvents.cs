/*
 * Battle panel buttons. OnPause freezes both TimeController and Unity time, remembering the
 * previous TimeController scale, and asks for confirmation. OK force-exits: it restores time,
 * stops coroutines, restores the common team selection, marks the result as BATTLE_FORCE_EXIT and
 * routes the FSM to FS_RESULT. Cancel just restores time. On2X toggles double speed.
 */
using Game.GUI;
using Game.Lobby;
using Game.User;
using TORROVEL;
using UnityEngine;

namespace Game.Battle
{
	public class GUIGamePanelEvents : MonoBehaviour
	{
		private void OnApplicationPause(bool pause)
		{
		}

		public void OnPause()
		{
			// Pausing while already paused returns early, so the saved scale is never overwritten
			// with 0.
			if (TimeController.Instance.TimeScale == 0f)
			{
				return;
			}
			float timeScale = TimeController.Instance.TimeScale;
			TimeController.Instance.SetTimeScale(0f);
			Time.timeScale = 0f;
			Game.GUI.MessageBox.ShowOKCancel(GameText.GetText(70384), () => {
				// Unity time goes back to 1 while TimeController gets its saved scale back.
				Time.timeScale = 1f;
				TimeController.Instance.SetTimeScale(timeScale);
				base.StopAllCoroutines();
				Team team = IManager<UserManager>.Instance.Get<Team>();
				team.ReStoreSelectTeam(eTeamUseType.TS_COMMON);
				GameFrame frame = GameFrame.GetFrame();
				if (frame == null)
				{
					return;
				}
				IMode currentMode = frame.GetGameMode().CurrentMode;
				if (currentMode == null)
				{
					return;
				}
				PVEBase mode = currentMode as PVEBase;
				// The result type is set on the result state before NextStateGoalID switches to
				// it.
				GameState_Result state = mode.GetFSM().GetState(eFSM.FS_RESULT) as GameState_Result;
				state.SetResult(GameState_Result.eResultType.BATTLE_FORCE_EXIT);
				mode.GetFSM().NextStateGoalID = eFSM.FS_RESULT;
			}, () => {
				Time.timeScale = 1f;
				TimeController.Instance.SetTimeScale(timeScale);
			}, 70030, 70031, true, NGUIText.Alignment.Automatic);
		}

		public void On2X()
		{
			LogicPlayOption logicPlayOption = IManager<LogicManager>.Instance.Get<LogicPlayOption>();
			logicPlayOption.Set2X(!logicPlayOption.Is2XSpeed);
		}
	}
}

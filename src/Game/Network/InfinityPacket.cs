/*
 * Handles the infinity tower responses and keeps the tower progress in InfinityTownInfo and the
 * tower team in Team, both under TS_INFINITY. Info rebuilds the team at index 0 and loads the
 * saved HP list, cleared stage and reset count. Start clears the guest, stores the battle token
 * and switches to the Puzzle scene. End merges the returned HP values into the stored list,
 * updates points, money and stage, and passes the packet to the battle's result state. SetDraderex
 * either saves or restores the team setting. Reset clears progress.
 */
using System;
using Share.Packet;
using StoC = Share.Packet.StoC;
using Game.User;
using Game.Battle;
using Game.Lobby;
using Game.GUI;
using Game.Relation;
using UnityEngine;
using System.Collections.Generic;

namespace Game.Network
{
	public class InfinityPacket : IHttpReceive
	{
		public InfinityPacket() : base()
		{
		}
		
		public override void OnRegist(Http manager)
		{
			manager.AddReceive<StoC.InfinityTowerInfo>("/InfinityTower/Info", new Action<StoC.InfinityTowerInfo>(this.InfinityTowerInfo));
			manager.AddReceive<StoC.InfinityTowerStart>("/InfinityTower/Start", new Action<StoC.InfinityTowerStart>(this.InfinityTowerStart));
			manager.AddReceive<StoC.InfinityTowerEnd>("/InfinityTower/End", new Action<StoC.InfinityTowerEnd>(this.InfinityTowerEnd));
			manager.AddReceive<StoC.SetDraderex>("/InfinityTower/SetDraderex", new Action<StoC.SetDraderex>(this.InfinityTowerSetDraderex));
			manager.AddReceive<StoC.InfinityTowerReset>("/InfinityTower/Reset", new Action<StoC.InfinityTowerReset>(this.InfinityTowerReSet));
		}

		public void InfinityTowerInfo(StoC.InfinityTowerInfo packet)
		{
			if (packet.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			Team userTeam = UserManager.Instance.Get<Team>();
			// The tower team is cleared and created again before batch, leader and slots are
			// applied, so the setup starts from a new TeamInformation each time Info arrives.
			userTeam.ClearDraderexRegistTeam(eTeamUseType.TS_INFINITY);
			userTeam.CreateTeamInformation(eTeamUseType.TS_INFINITY);
			InfinityTownInfo infinityTownInfo = UserManager.Instance.Get<InfinityTownInfo>();
			// The stored field now points to the packet's list, and InfinityTowerEnd and
			// InfinityTowerReSet later edit that same list in place.
			infinityTownInfo.mInfinityTowerDraderexHpList = packet.InfinityTowerDraderexHpList;
			infinityTownInfo.mClearStageIndex = packet.StageIndex;
			infinityTownInfo.mResetCount = packet.ResetCount;
			userTeam.SetBatch(eTeamUseType.TS_INFINITY, 0, packet.BatchIndex);
			userTeam.SetLeaderSlot(eTeamUseType.TS_INFINITY, 0, packet.LeaderSlotIndex);
			foreach (KeyValuePair<int, int> pair in packet.DicSlotDraderex)
			{
				// Each entry maps a slot key to a packed value that TeamParse.Parse turns into the
				// draderex set in that slot of team 0.
				userTeam.SetDraderex(eTeamUseType.TS_INFINITY, 0, pair.Key, TeamParse.Parse(pair.Value));
			}
		}

		public void InfinityTowerStart(StoC.InfinityTowerStart packet)
		{
			if (packet.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			Team userTeam = UserManager.Instance.Get<Team>();
			TeamInformation team = userTeam.GetTeam(eTeamUseType.TS_INFINITY, userTeam.GetSelectTeamIndex(eTeamUseType.TS_INFINITY));
			// The guest is removed from the currently selected tower team before the battle scene
			// loads.
			team.SetGuest(null);
			// The token is kept on Relation.Manager, which outlives the scene change on the next
			// line.
			Relation.Manager.Instance.InfinityToken = packet.Token;
			SceneManager.Instance.ChangeScene(E_Scene.Puzzle, true);
		}

		public void InfinityTowerEnd(StoC.InfinityTowerEnd packet)
		{
			GameFrame frame = GameFrame.GetFrame();
			// Without a frame or a current mode there is no FSM to route the error through, so a
			// fixed text is shown instead of the server code.
			if (frame == null)
			{
				RecvErrorProcess.ErrorDialog("GameMode Invalid!!");
				return;
			}
			GameMode gameMode = frame.GetGameMode();
			IMode currentMode = gameMode.CurrentMode;
			if (currentMode == null)
			{
				RecvErrorProcess.ErrorDialog("GameMode Invalid!!");
				return;
			}
			PVEBase pve = currentMode as PVEBase;
			GameStateFSM FSM = pve.GetFSM();
			// Handed to ErrorDialog_A with the server error; when run, it sets the FSM's next
			// state goal to 6.
			Action errorProc = delegate
			{
				FSM.NextStateGoalID = 6;
			};
			if (packet.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog_A(packet.ErrorCode, errorProc);
				return;
			}
			GameState_Result gameState_Result = FSM.GetCurGameState() as GameState_Result;
			// Results are only applied while the FSM is in GameState_Result; in any other state
			// the response is dropped without a message.
			if (gameState_Result == null)
			{
				return;
			}
			InfinityTownInfo userInfinityTownInfo = UserManager.Instance.Get<InfinityTownInfo>();
			// Merges by DraderexID: an existing entry gets the new HP and an unknown ID is
			// appended. Example: stored {A:100, B:50} and packet {B:0, C:80} give {A:100, B:0,
			// C:80}.
			for (int i = 0; i < packet.InfinityTowerDraderexHpList.Count; i++)
			{
				InfinityTowerDraderexHpInfo infinityTowerDraderexHpInfo = userInfinityTownInfo.mInfinityTowerDraderexHpList.Find((InfinityTowerDraderexHpInfo d) => d.DraderexID == packet.InfinityTowerDraderexHpList[i].DraderexID);
				if (infinityTowerDraderexHpInfo == null)
				{
					userInfinityTownInfo.mInfinityTowerDraderexHpList.Add(packet.InfinityTowerDraderexHpList[i]);
				}
				else
				{
					infinityTowerDraderexHpInfo.HP = packet.InfinityTowerDraderexHpList[i].HP;
				}
			}
			Information userInfo = UserManager.Instance.Get<Information>();
			userInfo.SetUserInfo(packet.InfinityPoint, E_InformationType.InfinityPoint);
			userInfo.SetUserInfo(packet.Money, E_InformationType.Money);
			userInfinityTownInfo.mClearStageIndex = packet.StageIndex;
			// The result state is updated last, after points, money and the cleared stage are
			// already stored.
			gameState_Result.UpdateGameResult(packet);
		}

		public void InfinityTowerSetDraderex(StoC.SetDraderex packet)
		{
			TeamSetting teamSetting = LogicManager.Instance.Get<TeamSetting>();
			Action errorProc = delegate
			{
				teamSetting.RestoreTeamSettingAll(eTeamUseType.TS_INFINITY);
			};
			if (packet.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog_A(packet.ErrorCode, errorProc);
				return;
			}
			Team userTeam = UserManager.Instance.Get<Team>();
			TeamInformation teamInformation = userTeam.GetTeam(eTeamUseType.TS_INFINITY, 0);
			bool flag = teamInformation.IsDiff(packet);
			teamSetting.SaveCurrentTeamSetting(eTeamUseType.TS_INFINITY);
		}

		public void InfinityTowerReSet(StoC.InfinityTowerReset packet)
		{
			if (packet.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			InfinityTownInfo infinityTownInfo = UserManager.Instance.Get<InfinityTownInfo>();
			// Reset returns progress to its start: no HP entries, stage index 0, and the reset
			// count and carat balance taken from the server.
			infinityTownInfo.mInfinityTowerDraderexHpList.Clear();
			infinityTownInfo.mClearStageIndex = 0;
			infinityTownInfo.mResetCount = packet.ResetCount;
			Information userInfo = UserManager.Instance.Get<Information>();
			userInfo.SetUserInfo(packet.CurrentCarat, E_InformationType.Carat);
		}
	}
}

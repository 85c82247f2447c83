/*
 * Receives the PvP responses that the Http manager routes by URL path, and copies each successful
 * one into the user's Information, the PvPInformation rank lists, the Relation.Manager match state
 * or the open result GUI. Every handler checks ErrorCode first. On failure it shows
 * RecvErrorProcess.ErrorDialog and returns before touching any state, so the client keeps its old
 * values. OnRegist must run on an Http manager before any handler can fire. OnPvpStart is the only
 * handler that changes scene, and it does so after filling in the match info and token.
 */
using Share.Packet;
using StoC = Share.Packet.StoC;
using Game.User;
using Game.Lobby;

namespace Game.Network
{
	public class PVPPacket : IHttpReceive
	{
		public PVPPacket() : base()
		{
		}

		public override void OnRegist(Http manager)
		{
			manager.AddReceive<StoC.PvpInfo>("/PvP/Info", this.OnPvpInfo);
			manager.AddReceive<StoC.PvpStart>("/PvP/Start", this.OnPvpStart);
			manager.AddReceive<StoC.PvPEnd>("/PvP/End", this.OnPvPEnd);
			manager.AddReceive<StoC.PvPReward>("/PvP/Reward", this.OnPvPReward);
			manager.AddReceive<StoC.PvPTopRanking>("/PvP/TopRanking", this.OnPvPTopRanking);
			manager.AddReceive<StoC.PvPMyRanking>("/PvP/MyRanking", this.OnPvPMyRanking);
			manager.AddReceive<StoC.PvPBatchInfo>("/PvP/BatchInfo", this.OnPvPBatchInfo);
		}

		// 내 PvP 정보 : 점수, 순위, 전적과 시즌 시간
		public void OnPvpInfo(StoC.PvpInfo packet)
		{
			if (packet.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			Information info = UserManager.Instance.Get<Information>();
			info.PVPPoint = packet.PvpPoint;
			info.PVPRank = packet.PvpRank;
			info.PvPWinCount = packet.WinCount;
			info.PvPLoseCount = packet.LoseCount;
			info.IsTakenReward = packet.IsTakenReward;
			info.SeasonPvPEndTime = packet.SeasonEndTime;
			info.NextPvPSeasonStartTime = packet.NextSeasonStartTime;
			// Clears PvPInformation's refresh flag only after all the fresh values have been
			// stored.
			PvPInformation.PvPRefreshFlagClear();
		}

		// 대전 상대가 정해졌다 : 상대 정보와 토큰을 넘기고 전투 씬으로
		public void OnPvpStart(StoC.PvpStart packet)
		{
			if (packet.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				// On a failed start, the PvP item use ID held on Relation.Manager is cleared
				// before the dialog, so no pending item selection is left behind.
				Relation.Manager.Instance.ClearPvPItemUseID();
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			Information info = UserManager.Instance.Get<Information>();
			// Only the PvP stamina count is set here, with no update time; OnBattleStatus sets the
			// full stamina state.
			info.StaminaContainer.SetStaminaCountOnly(Share.Const_Stamina.E_StaminaType.PVP_STAMINA, packet.StaminaCount);
			info.SetUserInfo(packet.CurrentCarat, E_InformationType.Carat);
			info.SetUserInfo(packet.Money, E_InformationType.Money);
			Team userTeam = UserManager.Instance.Get<Team>();
			TeamInformation team = userTeam.GetTeam(eTeamUseType.TS_COMMON, userTeam.GetSelectTeamIndex(eTeamUseType.TS_COMMON));
			// The match uses the currently selected TS_COMMON team, with its guest slot emptied.
			team.SetGuest(null);
			Relation.Manager.Instance.IsPvPMode = true;
			// The PvP stage index is copied from the current PvE stage index before the scene
			// change.
			Relation.Manager.Instance.PVPStageIndex = Relation.Manager.Instance.PVEStageIndex;
			Relation.Manager.Instance.SetPvPMatchInfo(packet.matchUserInfo, packet.Token);
			// The scene change comes last, after IsPvPMode, the stage index, the match info and
			// the token are all set on Relation.Manager.
			SceneManager.Instance.ChangeScene(E_Scene.Puzzle, true);
		}

		// 대전 결과 : 점수와 전적을 갱신하고 결과 화면에 얻은 점수를 보인다
		public void OnPvPEnd(StoC.PvPEnd packet)
		{
			if (packet.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			Information info = UserManager.Instance.Get<Information>();
			// The old point total is read before it is overwritten, so the result screen receives
			// both values; for example, an old total of 1200 and a PvpPoint of 1230 are passed
			// alongside RewardPvpPoint.
			int oldPoint = info.PVPPoint;
			info.PVPPoint = packet.PvpPoint;
			info.PvPWinCount = packet.WinCount;
			info.PvPLoseCount = packet.LoseCount;

			Game.Battle.GUIGamePVPReward pvpReward = IManager<GUIManager>.Instance.GetGUIElement<Game.Battle.GUIGamePVPReward>();
			// The stored values are already updated at this point; without the reward GUI, only
			// the display step is skipped.
			if (pvpReward == null)
				return;
			// ResultType is taken back from the GUI itself; only the point values come from this
			// packet.
			pvpReward.SetRewardData(pvpReward.ResultType, packet.PvpPoint, packet.RewardPvpPoint, oldPoint);
			pvpReward.UpdateUI();
		}

		// 시즌 보상 수령
		public void OnPvPReward(StoC.PvPReward packet)
		{
			if (packet.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			Information info = UserManager.Instance.Get<Information>();
			// IsTakenReward is set locally to true rather than read from the packet.
			info.IsTakenReward = true;
			info.SetUserInfo(packet.CurrentCarat, E_InformationType.Carat);
		}

		// 상위 랭킹 : 순위별로 PvPInformation 에 쌓는다
		public void OnPvPTopRanking(StoC.PvPTopRanking packet)
		{
			if (packet.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			// Entries are appended without clearing first, unlike OnPvPMyRanking, so repeated
			// responses add to the same top list.
			foreach (RankingInfo info in packet.rankingList)
			{
				PvPInformation.AddRankInfo(info);
			}
		}

		// 내 순위 주변 랭킹
		public void OnPvPMyRanking(StoC.PvPMyRanking packet)
		{
			if (packet.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			// Clearing first means the my-ranking list holds only the latest response.
			PvPInformation.ClearMyRankInfo();
			foreach (RankingInfo info in packet.rankingList)
			{
				PvPInformation.AddMyRankInfo(info);
			}
		}

		// 다른 유저의 출전 정보 (GUIPvPMain 이 받아서 보여준다)
		public void OnPvPBatchInfo(StoC.PvPBatchInfo packet)
		{
			// Nothing is stored on success; this handler only reports a failing code.
			if (packet.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
			}
		}
	}
}

/*
 * Applies the user info, battle status and artifact responses to the objects held by UserManager.
 * OnUserInfo first sets the server time, then the currencies, profile fields, inventory sizes and
 * emblems. It then re-initializes the derived information, compares the collection list and calls
 * UpdateInformation last, and outside the lobby it also completes the login. OnBattleStatus
 * replaces the three stamina values and the cleared-map list, and OnInfoArtifact adds every
 * received artifact. Each handler leaves state unchanged when ErrorCode is not SUCCESS.
 */
using System;
using Game;
using Game.User;
using Game.Lobby;
using Share;
using Share.Packet;
using StoC = Share.Packet.StoC;
using UnityEngine;

namespace Game.Network
{
	/// <summary>
	/// 유저 기본 정보, 전투 상태(스태미나), 아티팩트 정보 수신
	/// </summary>
	public class UserPacket : IHttpReceive
	{
		public override void OnRegist(Http manager)
		{
			manager.AddReceive(UrlCollection.UserInfo, new Action<StoC.UserInfo>(OnUserInfo));
			manager.AddReceive(UrlCollection.UserBattleStatus, new Action<StoC.BattleStatus>(OnBattleStatus));
			manager.AddReceive(UrlCollection.InfoArtifact, new Action<StoC.InfoArtifact>(OnInfoArtifact));
		}

		/// <summary>
		/// 유저 정보 : 재화, 계급, 튜토리얼 단계, 서버 시간. 로그인 중이면 로그인 완료로 이어진다.
		/// </summary>
		public void OnUserInfo(StoC.UserInfo packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}

			// The server time is set before the start day below is read from SynchronizationTime.
			SynchronizationTime.ServerTime = packet.ServerTime;

			var info = IManager<UserManager>.Instance.Get<Game.User.Information>();
			info.SetUserInfo(packet.Rank, E_InformationType.Rank);
			info.SetUserInfo(packet.Exp, E_InformationType.Exp);
			info.SetUserInfo(packet.Money, E_InformationType.Money);
			info.SetUserInfo(packet.Carat, E_InformationType.Carat);
			info.SetUserInfo(packet.FriendPoint, E_InformationType.FriendPoint);
			info.SetUserInfo(packet.ReductionPoint, E_InformationType.ReductionPoint);
			info.SetUserInfo(packet.Honor, E_InformationType.Honor);
			info.SetUserInfo(packet.EventPoint, E_InformationType.EventPoint);
			info.SetUserInfo(packet.InfinityPoint, E_InformationType.InfinityPoint);

			info.HelperID = packet.HelperID;
			info.CurEscalatorGrade = packet.CurEscallatorGrade;
			// The raw step number is cast straight to the enum, with no range check.
			info.TutorialStep = (Const_Tutorial.TUTORIAL_STEP)packet.TutorialStep;
			info.SubscriptionRegistDate = packet.SubscriptionRegistDate;
			info.SubscriptionRewardDate = packet.SubscriptionRewardDate;
			info.DailyRewardIndex = packet.DailyRewardIndex;
			info.DailyRewardCount = packet.DailyRewardCount;
			info.DailyRewardLastTime = packet.DailyRewardLastTime;
			info.DailyRewardEndTime = packet.DailyRewardEndTime;

			var inventory = IManager<UserManager>.Instance.Get<Game.User.Inventory>();
			inventory.UserSlotCount = packet.InvenDraderexSize;
			inventory.ItemSlotCount = packet.InvenItemSize;
			inventory.ArtifactSlotCount = packet.InvenArtifactSize;
			foreach (var emblem in packet.EmblemList)
			{
				inventory.SetEmblemValue(emblem);
			}

			// mGameStartDay is static and -1 marks it unset, so only the first successful user
			// info sets it; later responses keep that day.
			if (Game.User.Information.mGameStartDay == -1)
			{
				// .Day is the day of the month, for example 14, not a full date.
				Game.User.Information.mGameStartDay = SynchronizationTime.GetSysDate().Day;
			}

			// 계급에 따른 최대 스태미나, 서버의 도감 정보 (로비 아이콘은 도감을 열 때 갱신한다)
			info.InitInformation();
			// The collection list is compared after InitInformation and before the single
			// UpdateInformation call below.
			IManager<UserManager>.Instance.GetCollectInfo().CompareList(packet.ListCollectionDraderex, true);

			info.UpdateInformation();

			// 타이틀에서 받은 유저 정보 = 로그인 완료
			if (SceneBase.IsInLobby == false)
			{
				TutorialFunctions.LoginComplete();
			}
		}

		/// <summary>
		/// 전투 상태 : 스태미나 (스테이지, 레이드, PvP)
		/// </summary>
		public void OnBattleStatus(StoC.BattleStatus packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}

			var info = IManager<UserManager>.Instance.Get<Game.User.Information>();
			// oldTime starts at MinValue and is passed by ref through all three SetStamina calls,
			// so each call sees whatever the previous one left in it.
			DateTime oldTime = DateTime.MinValue;
			info.StaminaContainer.SetStamina(Const_Stamina.E_StaminaType.STAGE_STAMINA, packet.StaminaUpdateTime, packet.StaminaCount, ref oldTime);
			info.StaminaContainer.SetStamina(Const_Stamina.E_StaminaType.RAID_STAMINA, packet.RaidStaminaUpdateTime, packet.RaidStaminaCount, ref oldTime);
			info.StaminaContainer.SetStamina(Const_Stamina.E_StaminaType.PVP_STAMINA, packet.PvPStaminaUpdateTime, packet.PvPStaminaCount, ref oldTime);
			info.DailyDungeonClearCount = packet.PlayDailyDungeon;
			// The map list is cleared first, so stages absent from this packet do not remain.
			info.CleaMaps();
			foreach (var stage in packet.ListStage) info.AddMaps(stage.StageIndex, stage.isClearCondition1, stage.isClearCondition2);

			info.UpdateInformation();
		}

		public void OnInfoArtifact(StoC.InfoArtifact packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}

			var artifacts = IManager<UserManager>.Instance.Get<ArtifactList>();
			// The artifact list is not cleared first; each received artifact goes through
			// AddArtifact.
			foreach (var artifact in packet.ArtifactList)
			{
				artifacts.AddArtifact(artifact);
			}
		}
	}
}

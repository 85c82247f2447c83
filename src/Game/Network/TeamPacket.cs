/*
 * Receives team responses. Only the team-setting response changes state; the others just report
 * errors. On success, each TeamInfo is written into the common team through SetTeam, and then
 * TeamSetting saves the current setting. On failure, the error dialog is given an action that
 * restores all common-team settings. SetTeam is public and static and writes to whichever Team and
 * Inventory it is passed.
 */
using System;
using Game;
using Game.Lobby;
using Share;
using Share.Packet;

namespace Game.Network
{
	/// <summary>
	/// 팀 편성 변경 결과 수신 : 팀 편성 저장의 응답은 서버에 저장된 팀(팀 ID, 진형, 리더)을 유저 팀에 반영한다
	/// </summary>
	public class TeamPacket : IHttpReceive
	{
		public override void OnRegist(Http manager)
		{
			manager.AddReceive(UrlCollection.TeamSettingDraderex, new Action<Share.Packet.StoC.TeamSettingDraderex>(OnTeamSetting));
			manager.AddReceive(UrlCollection.TeamUseSelect, new Action<Share.Packet.StoC.TeamUseSelect>(OnResult));
			manager.AddReceive(UrlCollection.TeamChangeHelper, new Action<ServerError>(OnResult));
			manager.AddReceive(UrlCollection.TeamInformation, new Action<ServerError>(OnResult));
		}

		public void OnTeamSetting(Share.Packet.StoC.TeamSettingDraderex packet)
		{
			// TeamSetting is fetched before the error check because the failure action needs it.
			TeamSetting teamSetting = LogicManager.Instance.Get<TeamSetting>();
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				// The restore is passed to the dialog as its action rather than called here.
				RecvErrorProcess.ErrorDialog_A(packet.ErrorCode, () => teamSetting.RestoreTeamSettingAll(eTeamUseType.TS_COMMON));
				return;
			}

			var team = IManager<UserManager>.Instance.Get<Game.User.Team>();
			var inventory = IManager<UserManager>.Instance.Get<Game.User.Inventory>();
			foreach (TeamInfo info in packet.ListTeamInfo)
			{
				SetTeam(team, inventory, info);
			}
			// Saving after every team is applied records the server's result as the current
			// setting.
			teamSetting.SaveCurrentTeamSetting(eTeamUseType.TS_COMMON);
		}

		// 서버에 저장된 팀(팀 ID, 진형, 리더, 슬롯의 드라덱스)을 유저 팀에 반영한다
		public static void SetTeam(Game.User.Team team, Game.User.Inventory inventory, TeamInfo info)
		{
			team.SetTeamID(eTeamUseType.TS_COMMON, info.TeamIndex, (int)info.TeamID);
			team.SetBatch(eTeamUseType.TS_COMMON, info.TeamIndex, info.BatchIndex);
			team.SetLeaderSlot(eTeamUseType.TS_COMMON, info.TeamIndex, info.LeaderSlotIndex);
			// Every slot that IsAvaliable reports is emptied first, so a slot missing from
			// DictionarySlotDraderex does not keep its old draderex.
			for (int slot = 0; slot < (int)eSlot.OPEN_DECK_COUNT; ++slot)
			{
				if (team.IsAvaliable(eTeamUseType.TS_COMMON, info.TeamIndex, slot))
					team.RemoveDraderex(eTeamUseType.TS_COMMON, info.TeamIndex, slot);
			}
			foreach (var slot in info.DictionarySlotDraderex)
			{
				// The as cast yields null when the inventory item is not a DraderexItem, and that
				// null is what the slot receives.
				team.SetDraderex(eTeamUseType.TS_COMMON, info.TeamIndex, slot.Key, inventory.GetItem(E_Type.DRADEREX, slot.Value) as Game.User.DraderexItem);
			}
		}

		public void OnResult(IStoCPacket packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
			}
		}
	}
}

/*
 * Loads owned Draderex and team setups from the info response. AddDraderex rebuilds each unit into
 * the user Inventory. The common team set is then created, and each TeamInfo is applied through
 * TeamPacket.SetTeam, which receives the inventory that was just filled.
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
	/// 보유 드라덱스와 팀 편성 정보 수신
	/// </summary>
	public class DraderexPacket : IHttpReceive
	{
		public override void OnRegist(Http manager)
		{
			manager.AddReceive(UrlCollection.DraderexInfo, new Action<StoC.DraderexInfo>(OnDraderexInfo));
		}

		public void OnDraderexInfo(StoC.DraderexInfo packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}

			var inventory = AddDraderex(packet.ListDraderex);

			var team = IManager<UserManager>.Instance.Get<Game.User.Team>();
			team.CreateTeamInformation(eTeamUseType.TS_COMMON);
			foreach (Share.Packet.TeamInfo info in packet.ListTeam)
			{
				TeamPacket.SetTeam(team, inventory, info);
			}
		}

		// 응답의 드라덱스를 보관함에 넣는다 (같은 ID는 바꾼다)
		public static Game.User.Inventory AddDraderex(System.Collections.Generic.List<Share.Packet.Draderex> list)
		{
			var inventory = IManager<UserManager>.Instance.Get<Game.User.Inventory>();
			foreach (Share.Packet.Draderex data in list)
			{
				DraderexItem item = DraderexItem.Generate(data.DraderexIndex, data.Level, 0, data.LeaderSkillLevel, data.Skill1Level, data.Skill2Level);
				// Entries that Generate cannot build, returning null, are skipped and not added.
				if (item == null)
				{
					continue;
				}

				item.ID = data.DraderexID;
				item.LovePoint = data.LovePoint;
				item.UpdateLovePointValue();
				// The old item with the same DraderexID is removed first, so a repeated ID
				// replaces the stored item instead of adding a second one.
				inventory.RemoveItem(E_Type.DRADEREX, data.DraderexID);
				inventory.AddItem(item);
			}

			return inventory;
		}
	}
}

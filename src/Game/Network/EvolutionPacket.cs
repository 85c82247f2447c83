/*
 * Applies a successful evolution. Used materials leave the inventory, the evolved Draderex gets
 * new unit and level table data and the new level, and money is set to the server's value.
 * LogicEvolution is then told the ID together with the unit data from before the change.
 */
using System;
using Game;
using Share;
using Share.Packet;

namespace Game.Network
{
	/// <summary>
	/// 진화 결과 수신
	/// </summary>
	public class EvolutionPacket : IHttpReceive
	{
		public override void OnRegist(Http manager)
		{
			manager.AddReceive(UrlCollection.EvolutionDraderexUpgrade, new Action<Share.Packet.StoC.EvolutionDraderexUpgrade>(OnResult));
		}

		// 진화 : 재료 드라덱스는 사라지고, 드라덱스는 응답의 모습과 레벨로, 보유 머니는 응답대로 바뀐다
		public void OnResult(Share.Packet.StoC.EvolutionDraderexUpgrade packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			Game.Lobby.Inventory inventory = LogicManager.Instance.Get<Game.Lobby.Inventory>();
			foreach (int useID in packet.UseDraderexID)
			{
				// Entries of 0 in UseDraderexID are skipped and not removed.
				if (useID != 0)
					inventory.RemoveItem(E_Type.DRADEREX, useID);
			}

			Game.User.DraderexItem draderex = UserManager.Instance.Get<Game.User.Inventory>().GetItem(E_Type.DRADEREX, packet.DraderexID) as Game.User.DraderexItem;
			// The old unit data is kept before it is overwritten, so EvolutionSuccess receives the
			// previous form.
			Game.Table.Unit before = draderex.Data;
			draderex.Data = Game.Table.Manager.Get<Game.Table.Unit>(packet.DraderexIndex);
			// Level data is looked up through the new unit's LevelGroup, so Data has to be
			// replaced first.
			draderex.LevelData = Game.Table.Manager.Get<Game.Table.UnitLevel>(draderex.Data.LevelGroup, packet.Level);
			draderex.Level = packet.Level;
			UserManager.Instance.GetInformation().SetUserInfo(packet.Money, Game.Lobby.E_InformationType.Money);
			LogicManager.Instance.Get2<Game.Lobby.LogicEvolution>().EvolutionSuccess(packet.DraderexID, before);
		}
	}
}

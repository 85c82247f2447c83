/*
 * Applies a merge result. Every used material is removed, and the target's level data, level and
 * experience and the user's money take the server values. LogicCompose then resets its material
 * count and list, shows the new level and experience, refreshes its list and plays the effect for
 * the unit.
 */
using System;
using Game;
using Share;
using Share.Packet;

namespace Game.Network
{
	/// <summary>
	/// 드라덱스 합성 결과 수신
	/// </summary>
	public class MixPacket : IHttpReceive
	{
		public override void OnRegist(Http manager)
		{
			manager.AddReceive(UrlCollection.MixDraderex, new Action<Share.Packet.StoC.MixDraderex>(OnResult));
		}

		// 합성 : 재료 드라덱스는 사라지고, 레벨/경험치와 보유 머니가 응답대로 바뀐 뒤 합성 연출을 보인다
		public void OnResult(Share.Packet.StoC.MixDraderex packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			Game.Lobby.Inventory inventory = LogicManager.Instance.Get<Game.Lobby.Inventory>();
			foreach (int useID in packet.UseDraderexID)
				inventory.RemoveItem(E_Type.DRADEREX, useID);

			Game.User.DraderexItem draderex = UserManager.Instance.Get<Game.User.Inventory>().GetItem(E_Type.DRADEREX, packet.DraderexID) as Game.User.DraderexItem;
			// Level data comes from the unit's existing LevelGroup because, unlike evolution, the
			// unit's Data is not replaced.
			draderex.LevelData = Game.Table.Manager.Get<Game.Table.UnitLevel>(draderex.Data.LevelGroup, packet.Level);
			draderex.Level = packet.Level;
			draderex.Experience = packet.Experience;
			UserManager.Instance.GetInformation().SetUserInfo(packet.Money, Game.Lobby.E_InformationType.Money);

			Game.Lobby.LogicCompose logic = LogicManager.Instance.Get2<Game.Lobby.LogicCompose>();
			// The material count and compose list are reset before ResultUpdate and RefreshList
			// run.
			logic.ComposeCount = 0;
			logic.uiCompose.ClearComposeList();
			logic.ResultUpdate(packet.Level, packet.Experience);
			logic.RefreshList();
			logic.ShowEffect(draderex.Data.UnitPath, logic.uiCompose.EXT_Animations.name);
		}
	}
}

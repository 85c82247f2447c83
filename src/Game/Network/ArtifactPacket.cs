/*
 * Registers handlers for the four artifact response URLs and applies each successful result to the
 * user's ArtifactList. Every handler first goes through IsError, which shows the error dialog for
 * any code other than SUCCESS and stops the handler. Equip, unequip and sell then redraw only when
 * LogicArtifact is the current logic. Combine instead calls MixResult on the mix window.
 */
using System;
using Game;
using Game.Lobby;
using Game.User;
using Share;
using Share.Packet;
using StoC = Share.Packet.StoC;

namespace Game.Network
{
	/// <summary>
	/// 아티팩트 장착, 해제, 판매, 조합 결과 수신
	/// </summary>
	public class ArtifactPacket : IHttpReceive
	{
		public override void OnRegist(Http manager)
		{
			manager.AddReceive(UrlCollection.EquipArtifact, new Action<StoC.EquipArtifact>(OnEquip));
			manager.AddReceive(UrlCollection.UnEquipArtifact, new Action<StoC.UnEquipArtifact>(OnUnEquip));
			manager.AddReceive(UrlCollection.SellArtifact, new Action<StoC.SellArtifact>(OnSell));
			manager.AddReceive(UrlCollection.CombineArtifact, new Action<StoC.CombineArtifact>(OnCombine));
		}

		static ArtifactList Artifacts { get { return IManager<UserManager>.Instance.Get<ArtifactList>(); } }

		/// <summary>
		/// Returns true only after the dialog is shown, so each caller can simply return.
		/// </summary>
		static bool IsError(IStoCPacket packet)
		{
			if (packet.ErrorCode == E_ErrorCode.SUCCESS)
				return false;
			RecvErrorProcess.ErrorDialog(packet.ErrorCode);
			return true;
		}

		// 아티팩트 화면이 열려 있으면 목록과 진형 슬롯을 다시 그린다
		static void Refresh()
		{
			LogicArtifact logic = LogicManager.Instance.GetCurrentLogic() as LogicArtifact;
			if (logic != null)
				logic.Refresh();
		}

		public void OnEquip(StoC.EquipArtifact packet)
		{
			if (IsError(packet))
				return;
			Artifacts.EquitChangeArtifact(packet.ArtifactIndex, packet.BatchID, packet.ArtifactSlot);
			Refresh();
		}

		public void OnUnEquip(StoC.UnEquipArtifact packet)
		{
			if (IsError(packet))
				return;
			Artifacts.UnEquitChangeArtifact(packet.ArtifactIndex);
			Refresh();
		}

		public void OnSell(StoC.SellArtifact packet)
		{
			if (IsError(packet))
				return;
			Artifacts.RemoveArtifact(packet.ArtifactIndex);
			Information information = UserManager.Instance.GetInformation();
			// RecvGold is added to the money held. Holding 1000 and receiving 250 gives 1250.
			information.SetUserInfo(information.Money + packet.RecvGold, E_InformationType.Money);
			Refresh();
		}

		public void OnCombine(StoC.CombineArtifact packet)
		{
			if (IsError(packet))
				return;
			// Every material artifact is removed before the new one is added. RemovedGold is
			// subtracted from money, so 1000 minus 300 leaves 700.
			foreach (long index in packet.ListRemoveArtifactIndex)
				Artifacts.RemoveArtifact(index);
			Artifacts.AddArtifact(packet.NewArtifact);
			Information information = UserManager.Instance.GetInformation();
			information.SetUserInfo(information.Money - packet.RemovedGold, E_InformationType.Money);
			GUIManager.Instance.GetGUIElement<GUIMixArtifact>().MixResult();
		}
	}
}

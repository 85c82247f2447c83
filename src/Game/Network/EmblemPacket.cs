/*
 * Applies emblem values from the server to the user Inventory, one SetEmblemValue call per list
 * entry. Exchange responses use the same packet type and the same path. After that they also
 * redraw the exchange view, but only when it is visible.
 */
using System;
using Game;
using Game.User;
using Share;
using Share.Packet;
using StoC = Share.Packet.StoC;

namespace Game.Network
{
	/// <summary>
	/// 엠블럼 정보, 교환 결과 수신
	/// </summary>
	public class EmblemPacket : IHttpReceive
	{
		public override void OnRegist(Http manager)
		{
			manager.AddReceive(UrlCollection.EmblemInfo, new Action<StoC.EmblemInfo>(OnEmblemInfo));
			manager.AddReceive(UrlCollection.EmblemExchange, new Action<StoC.EmblemInfo>(OnExchange));
		}

		public void OnEmblemInfo(StoC.EmblemInfo packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}

			var inventory = IManager<UserManager>.Instance.Get<Game.User.Inventory>();
			foreach (UserInfoEmblem emblem in packet.list_emblem)
			{
				inventory.SetEmblemValue(emblem);
			}
		}

		// 교환 : 응답의 문장 수를 적용하고, 교환 화면이 열려 있으면 다시 그린다
		public void OnExchange(StoC.EmblemInfo packet)
		{
			// OnEmblemInfo has already shown any error dialog, so the check below only stops the
			// redraw.
			OnEmblemInfo(packet);
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
				return;

			var gui = GUIManager.Instance.GetGUIElement<Game.Lobby.GUIInventory>();
			// activeInHierarchy is false when the scroll view or any of its parents is inactive,
			// so a hidden view is not redrawn.
			if (gui.EXT_ExchageEmblemScrollView.gameObject.activeInHierarchy)
				gui.ShowToggleDigiviceScrollView(Game.Lobby.GUIInventory.eDigiviceScrollViewType.EMBLEM_EXCHAGE);
		}
	}
}

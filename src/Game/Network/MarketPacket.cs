/*
 * Handles market results. An event reward exchange only reports errors. A gacha purchase ends the
 * gacha in LogicMarket, adds every Draderex obtained to the inventory at level 1, and plays the
 * hatch animation.
 */
using System;
using Game;
using Share;
using Share.Packet;

namespace Game.Network
{
	/// <summary>
	/// 마켓(가챠, 이벤트 보상 교환) 결과 수신
	/// </summary>
	public class MarketPacket : IHttpReceive
	{
		public override void OnRegist(Http manager)
		{
			manager.AddReceive(UrlCollection.PurchaseGacha, new Action<Share.Packet.StoC.PurchaseGacha>(OnPurchaseGacha));
			manager.AddReceive(UrlCollection.ChangeEventReward, new Action<Share.Packet.StoC.ChangeEventReward>(OnResult));
		}

		public void OnResult(IStoCPacket packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
			}
		}

		// 가챠 값을 치르고 얻은 드라덱스를 부화 연출로 보여준다
		public void OnPurchaseGacha(Share.Packet.StoC.PurchaseGacha packet)
		{
			// A SUCCESS code with an empty DraderexIndexList also goes to OnResult, which shows
			// nothing in that case, so the purchase ends with no animation.
			if (packet.ErrorCode != E_ErrorCode.SUCCESS || packet.DraderexIndexList.Count == 0)
			{
				OnResult(packet);
				return;
			}
			IManager<LogicManager>.Instance.Get2<LogicMarket>().EndGacha(packet.GroupID);
			// 얻은 드라덱스는 보유 드라덱스에 들어간다 (우편의 디지타마처럼)
			Game.User.Inventory inventory = IManager<UserManager>.Instance.GetInventory();
			for (int i = 0; i < packet.DraderexIndexList.Count; i++)
			{
				// DraderexIDList is read at the same position as DraderexIndexList, so the two
				// lists are paired index by index.
				Game.User.DraderexItem newData = Game.User.DraderexItem.Generate(packet.DraderexIndexList[i], 1, 0, 0, 0, 0);
				newData.ID = packet.DraderexIDList[i];
				newData.Type = E_Type.DRADEREX;
				inventory.AddItem(newData);
			}
			var hatch = IManager<GUIManager>.Instance.GetGUIElement<Game.Lobby.GUIEggHatchAnimation>();
			// A single result plays the one-hatch animation tagged Market. Two or more results
			// play the ten-hatch animation with the whole list.
			if (packet.DraderexIndexList.Count == 1) hatch.PlayOneHatchAnimation(packet.DraderexIndexList[0], false, "Market");
			else hatch.PlayTenHatchAnimation(packet.DraderexIndexList);
		}
	}
}

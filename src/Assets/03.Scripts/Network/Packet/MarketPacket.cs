using System;
using Game;
using Share;
using Share.Packet;

namespace Game.Network
{
	/// <summary>
	/// 마켓(가챠, 이벤트 보상 교환) 결과 수신
	/// (응답 내용의 처리는 해당 콘텐츠가 들어올 때 : 지금은 결과 코드만 확인한다)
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
			if (packet.ErrorCode != E_ErrorCode.SUCCESS || packet.DraderexIndexList.Count == 0)
			{
				OnResult(packet);
				return;
			}
			IManager<LogicManager>.Instance.Get2<LogicMarket>().EndGacha(packet.GroupID);
			var hatch = IManager<GUIManager>.Instance.GetGUIElement<Game.Lobby.GUIEggHatchAnimation>();
			if (packet.DraderexIndexList.Count == 1) hatch.PlayOneHatchAnimation(packet.DraderexIndexList[0], false, "Market");
			else hatch.PlayTenHatchAnimation(packet.DraderexIndexList);
		}
	}
}

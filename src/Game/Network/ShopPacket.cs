/*
 * Routes shop and payment responses. Most of them only report a failing ErrorCode through the
 * shared OnResult. The normal-shop purchase, the payload request, the pending payload list and the
 * limited-product list pass their data on to LogicMarket or to the user's Information. OnResult
 * takes IStoCPacket, so packet types other than ServerError can reuse it for the error check.
 */
using System;
using Game;
using Share;
using Share.Packet;

namespace Game.Network
{
	/// <summary>
	/// 상점 구매, 결제 결과 수신
	/// </summary>
	public class ShopPacket : IHttpReceive
	{
		public override void OnRegist(Http manager)
		{
			manager.AddReceive(UrlCollection.PurchaseCashShop, new Action<ServerError>(OnResult));
			manager.AddReceive(UrlCollection.RequestPayload, new Action<Share.Packet.StoC.RequestPayload>(OnRequestPayload));
			manager.AddReceive(UrlCollection.PurchaseCheckOut, new Action<ServerError>(OnResult));
			manager.AddReceive(UrlCollection.PurchaseNormalShop, new Action<ServerError>(OnPurchaseNormalShop));
			manager.AddReceive(UrlCollection.PurchaseGetDailyReward, new Action<ServerError>(OnResult));
			manager.AddReceive(UrlCollection.PayloadList, new Action<Share.Packet.StoC.PayloadList>(OnPayloadList));
			manager.AddReceive(UrlCollection.PurchaseCancel, new Action<ServerError>(OnResult));
			manager.AddReceive(UrlCollection.PurchaseHold, new Action<ServerError>(OnResult));
			manager.AddReceive(UrlCollection.PurchasedLimitedProductList, new Action<Share.Packet.StoC.PurchasedLimitedProductList>(OnPurchasedLimitedProductList));
		}

		public void OnResult(IStoCPacket packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
			}
		}

		// 구매가 끝나면 상점이 사용자 정보를 다시 받고 구매 완료를 알린다
		public void OnPurchaseNormalShop(ServerError packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			LogicMarket logicMarket = IManager<LogicManager>.Instance.Get2<LogicMarket>();
			// The purchase is ended with LogicMarket's own current ShopIndex, so that index must
			// still be set when this response arrives.
			logicMarket.EndPurchaseShop(logicMarket.ShopIndex, false);
		}

		// 서버에 남은 결제 : 상점이 끝나지 않은 결제를 이어간다
		public void OnPayloadList(Share.Packet.StoC.PayloadList packet)
		{
			// OnResult shows the dialog on failure, and the list is applied only on SUCCESS, so no
			// early return is needed.
			OnResult(packet);
			if (packet.ErrorCode == E_ErrorCode.SUCCESS)
				IManager<LogicManager>.Instance.Get2<LogicMarket>().SetPayloadList(packet.ListPayload);
		}

		// 다 산 한정 상품 그룹 : 마켓과 인스턴스 상점이 그 상품을 막는다
		public void OnPurchasedLimitedProductList(Share.Packet.StoC.PurchasedLimitedProductList packet)
		{
			OnResult(packet);
			if (packet.ErrorCode == E_ErrorCode.SUCCESS)
				IManager<UserManager>.Instance.GetInformation().LimitiedPurchase = packet.ListLimitPurchaseGroup;
		}

		// 발급된 payload 로 결제를 이어간다
		public void OnRequestPayload(Share.Packet.StoC.RequestPayload packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				// On a failed payload request the market is unlocked here, since no RecvPayload
				// call follows.
				IManager<LogicManager>.Instance.Get2<LogicMarket>().LockMarket(false);
				return;
			}
			IManager<LogicManager>.Instance.Get2<LogicMarket>().RecvPayload(packet.Payload);
		}
	}
}

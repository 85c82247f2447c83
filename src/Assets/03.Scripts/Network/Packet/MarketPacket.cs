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
			manager.AddReceive(UrlCollection.PurchaseGacha, new Action<ServerError>(OnResult));
			manager.AddReceive(UrlCollection.ChangeEventReward, new Action<Share.Packet.StoC.ChangeEventReward>(OnResult));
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

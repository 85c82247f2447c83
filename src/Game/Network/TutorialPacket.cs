using System;
using Game;
using Share;
using Share.Packet;

namespace Game.Network
{
	/// <summary>
	/// 튜토리얼 진행 패킷 수신
	/// </summary>
	public class TutorialPacket : IHttpReceive
	{
		public override void OnRegist(Http manager)
		{
			manager.AddReceive(UrlCollection.TutorialSetStep, new Action<ServerError>(OnSetStep));
			manager.AddReceive(UrlCollection.TutorialSelectCharacter, new Action<ServerError>(OnResult));
			manager.AddReceive(UrlCollection.TutorialGacha, new Action<Share.Packet.StoC.TutorialGacha>(OnGacha));
		}

		// 단계는 보낼 때 이미 유저 정보에 적혀 있다 (TutorialFunctions.SaveTutorialStep)
		public void OnSetStep(ServerError packet)
		{
			// On success there is nothing to apply, so only a failure shows a dialog.
			OnResult(packet);
		}

		// 튜토리얼 알 뽑기 : 뽑힌 드라덱스를 보관함에 넣고, 상점에서 로비로 돌아가는 튜토리얼로
		public void OnGacha(Share.Packet.StoC.TutorialGacha packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			// The draderex are added before leaving the shop, so the inventory already holds them
			// when the next step runs.
			DraderexPacket.AddDraderex(packet.ListDraderex);
			TutorialFunctions.ReturnLobbyAfterShop();
		}

		public void OnResult(ServerError packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
			}
		}
	}
}

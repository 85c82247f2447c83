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
			manager.AddReceive(UrlCollection.TutorialGacha, new Action<ServerError>(OnResult));
		}

		// 단계는 보낼 때 이미 유저 정보에 적혀 있다 (TutorialFunctions.SaveTutorialStep)
		public void OnSetStep(ServerError packet)
		{
			OnResult(packet);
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

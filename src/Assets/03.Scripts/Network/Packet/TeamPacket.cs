using System;
using Game;
using Share;
using Share.Packet;

namespace Game.Network
{
	/// <summary>
	/// 팀 편성 변경 결과 수신
	/// (응답 내용의 처리는 해당 콘텐츠가 들어올 때 : 지금은 결과 코드만 확인한다)
	/// </summary>
	public class TeamPacket : IHttpReceive
	{
		public override void OnRegist(Http manager)
		{
			manager.AddReceive(UrlCollection.TeamSettingDraderex, new Action<Share.Packet.StoC.TeamSettingDraderex>(OnResult));
			manager.AddReceive(UrlCollection.TeamUseSelect, new Action<Share.Packet.StoC.TeamUseSelect>(OnResult));
			manager.AddReceive(UrlCollection.TeamChangeHelper, new Action<ServerError>(OnResult));
			manager.AddReceive(UrlCollection.TeamInformation, new Action<ServerError>(OnResult));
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

using System;
using Game;
using Share;
using Share.Packet;

namespace Game.Network
{
	/// <summary>
	/// 드라덱스 레벨업/강화/스킬 결과 수신
	/// (응답 내용의 처리는 해당 콘텐츠가 들어올 때 : 지금은 결과 코드만 확인한다)
	/// </summary>
	public class UpgradePacket : IHttpReceive
	{
		public override void OnRegist(Http manager)
		{
			manager.AddReceive(UrlCollection.DraderexLevelUp, new Action<ServerError>(OnResult));
			manager.AddReceive(UrlCollection.DraderexPowerUp, new Action<Share.Packet.StoC.DraderexPowerUp>(OnResult));
			manager.AddReceive(UrlCollection.DraderexSkillUp, new Action<Share.Packet.StoC.DraderexSkillUp>(OnResult));
			manager.AddReceive(UrlCollection.DraderexSkillReset, new Action<Share.Packet.StoC.DraderexSkillReset>(OnResult));
			manager.AddReceive(UrlCollection.LovePointUp, new Action<Share.Packet.StoC.LovePointUp>(OnResult));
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

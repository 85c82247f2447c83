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
			manager.AddReceive(UrlCollection.EmblemExchange, new Action<ServerError>(OnResult));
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

		public void OnResult(ServerError packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
			}
		}
	}
}

using System;
using Game;
using Share;
using Share.Packet;

namespace Game.Network
{
	/// <summary>
	/// 플러그인 장착/강화 결과 수신
	/// (응답 내용의 처리는 해당 콘텐츠가 들어올 때 : 지금은 결과 코드만 확인한다)
	/// </summary>
	public class FavorPacket : IHttpReceive
	{
		public override void OnRegist(Http manager)
		{
			manager.AddReceive(UrlCollection.PlugInEquip, new Action<ServerError>(OnResult));
			manager.AddReceive(UrlCollection.PlugInEnchant, new Action<ServerError>(OnResult));
		}

		/// <summary>
		/// Shared by equip and enchant; only errors are handled, and success changes nothing
		/// locally.
		/// </summary>
		public void OnResult(ServerError packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
			}
		}
	}
}

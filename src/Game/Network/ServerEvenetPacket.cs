/*
 * Stores the server's event list on the user's Information when a ServerEvent response succeeds,
 * replacing the previous list. On an error code it shows the dialog and keeps the old list.
 */
using System;
using System.Collections.Generic;
using Game;
using Game.User;
using Share;
using Share.Packet;
using StoC = Share.Packet.StoC;

namespace Game.Network
{
	/// <summary>
	/// 서버 이벤트(보상 비율) 수신
	/// </summary>
	public class ServerEvenetPacket : IHttpReceive
	{
		public override void OnRegist(Http manager)
		{
			manager.AddReceive(UrlCollection.ServerEvent, new Action<StoC.ServerEvent>(OnServerEvent));
		}

		public void OnServerEvent(StoC.ServerEvent packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}

			var info = IManager<UserManager>.Instance.Get<Information>();
			info.ServerEvent = packet.ListServerEvent;
		}
	}
}

/*
 * Forwards the two rolling-notice responses, the notice text and the notice index, to the
 * LogicRollingNoticePopUp obtained from LogicManager. Both handlers stop at the error dialog on
 * failure, so the popup logic only receives successful packets. This class keeps no state of its
 * own.
 */
using System;
using Game;
using Share;
using Share.Packet;
using StoC = Share.Packet.StoC;

namespace Game.Network
{
	/// <summary>
	/// 로비 롤링 공지 수신 : 받은 공지는 LogicRollingNoticePopUp 이 AddReceiveForUI / GetReceivePakcet 으로 읽는다.
	/// </summary>
	public class ServerNotice : IHttpReceive
	{
		public override void OnRegist(Http manager)
		{
			manager.AddReceive(UrlCollection.ServerNotice, new Action<StoC.ServerNotice>(OnServerNotice));
			manager.AddReceive(UrlCollection.ServerNoticeIndex, new Action<StoC.ServerNoticeIndex>(OnServerNoticeIndex));
		}

		public void OnServerNotice(StoC.ServerNotice packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			IManager<LogicManager>.Instance.Get2<LogicRollingNoticePopUp>().OnRecvNoticeMsg(packet);
		}

		public void OnServerNoticeIndex(StoC.ServerNoticeIndex packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			IManager<LogicManager>.Instance.Get2<LogicRollingNoticePopUp>().OnRecvNoticeMsgIndex(packet);
		}
	}
}

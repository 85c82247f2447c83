/*
 * On success, adds every formation in the response to the user's BatchList with its index, type
 * and level. A failure code shows the error dialog and adds nothing.
 */
using System;
using Game;
using Game.User;
using Share;
using Share.Packet;
using StoC = Share.Packet.StoC;

namespace Game.Network
{
	/// <summary>
	/// 보유 진형 수신
	/// </summary>
	public class BatchPacket : IHttpReceive
	{
		public override void OnRegist(Http manager)
		{
			manager.AddReceive(UrlCollection.InfoBatch, new Action<StoC.InfoBatch>(OnInfoBatch));
		}

		public void OnInfoBatch(StoC.InfoBatch packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}

			var batchList = IManager<UserManager>.Instance.Get<BatchList>();
			foreach (Share.Packet.BatchInfo info in packet.ListBatch)
			{
				batchList.Add(info.BatchIndex, info.FormationType, info.FormationLevel);
			}
		}
	}
}

using System;
using Game;
using Share;
using Share.Packet;

namespace Game.Network
{
	/// <summary>
	/// 도감 수신
	/// (응답 내용의 처리는 해당 콘텐츠가 들어올 때 : 지금은 결과 코드만 확인한다)
	/// </summary>
	public class CollectionPacket : IHttpReceive
	{
		public override void OnRegist(Http manager)
		{
			manager.AddReceive(UrlCollection.CollectionInfo, new Action<Share.Packet.StoC.UserInfo>(OnCollectionInfo));
			// Add results only report errors; success changes no local state.
			manager.AddReceive(UrlCollection.CollectionAdd, new Action<ServerError>(OnResult));
		}

		// 도감을 열 때 요청한 도감 정보 : 보유한 드라덱스를 도감에 표시한다
		public void OnCollectionInfo(Share.Packet.StoC.UserInfo packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			// Compares the received list with the local collection; nothing changes when the code
			// is an error.
			IManager<UserManager>.Instance.GetCollectInfo().CompareList(packet.ListCollectionDraderex);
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

using System;
using Game;
using Game.User;
using Share;
using Share.Packet;
using StoC = Share.Packet.StoC;

namespace Game.Network
{
	/// <summary>
	/// 우편함 목록 수신
	/// </summary>
	public class MailPacket : IHttpReceive
	{
		public override void OnRegist(Http manager)
		{
			manager.AddReceive(UrlCollection.MailList, new Action<StoC.MailList>(OnMailList));
			manager.AddReceive(UrlCollection.MailReceive, new Action<StoC.MailReceive>(OnMailReceive));
		}

		public void OnMailReceive(StoC.MailReceive packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
			}
		}

		public void OnMailList(StoC.MailList packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}

			var mail = IManager<UserManager>.Instance.Get<Game.User.Mail>();
			mail.ClearMail();
			foreach (Share.Packet.Mail data in packet.ListMail)
			{
				mail.AddMailData(data.MailID, MailData.CreateData(data.MailID, data.Sender, data.MailType, data.MailValue1, data.MailValue2, data.RegistDate, data.DeleteDate, data.Description));
			}
		}
	}
}

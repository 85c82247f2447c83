/*
 * Keeps the user's Mail store in step with the server. A list response clears the store and
 * rebuilds it entry by entry. A receive response deletes the mail that was taken. When LogicMail
 * is active, the receive also hands it the mail type, item, values and stamina update times, then
 * sets its previous index from GetAllCurIndex.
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
				return;
			}

			// 받은 메일은 지우고, 그 보상을 유저 정보에 더한다 (모두 받기는 다음 메일로 넘어간다)
			IManager<UserManager>.Instance.Get<Game.User.Mail>().RemoveMailData(packet.DeleteMailIndex);
			// When LogicMail is not an element of LogicManager, only the mail is deleted and
			// LogicMail is not given the reward.
			if (IManager<LogicManager>.Instance.IsElement<Game.Lobby.LogicMail>() == false)
				return;
			var logicMail = IManager<LogicManager>.Instance.Get2<Game.Lobby.LogicMail>();
			logicMail.SetReceiveMailInfo(packet.DeleteMailIndex, packet.MailType, packet.ItemIndex, packet.Value1, packet.Value2, packet.StaminaUpdateTime, packet.PvpStaminaUpdateTime);
			logicMail.SetPreCurIndex(logicMail.GetAllCurIndex());
		}

		public void OnMailList(StoC.MailList packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}

			var mail = IManager<UserManager>.Instance.Get<Game.User.Mail>();
			// Clearing first means a mail missing from the new list also disappears locally.
			mail.ClearMail();
			foreach (Share.Packet.Mail data in packet.ListMail)
			{
				mail.AddMailData(data.MailID, MailData.CreateData(data.MailID, data.Sender, data.MailType, data.MailValue1, data.MailValue2, data.RegistDate, data.DeleteDate, data.Description));
			}
		}
	}
}

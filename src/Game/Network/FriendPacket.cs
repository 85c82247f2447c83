/*
 * Routes the server's friend responses to the user's friend data and to follow-up requests.
 * OnRegist binds each route path to the handler for its response type. Each handler checks
 * ErrorCode first. On failure it shows a dialog and stops; a few codes get their own GameText
 * message instead of the generic error dialog. Successful delete, accept, reject, cancel and
 * send-present responses do not edit the lists locally. They send a fresh list request, and its
 * response comes back through one of the four get-list handlers, which store the server's list in
 * the Friend object from UserManager.
 */
using Share.Packet;
using StoC = Share.Packet.StoC;
using CtoS = Share.Packet.CtoS;
using Game.User;
using Game.GUI;

namespace Game.Network
{
	public class FriendPacket : IHttpReceive
	{
		public FriendPacket() : base()
		{
		}
		
		/// <summary>
		/// Each path string must match the route the response arrives on; the type argument is the
		/// packet type it is handled as.
		/// </summary>
		public override void OnRegist(Http manager)
		{
			manager.AddReceive<StoC.FriendGetList>("/Friend/GetList", this.OnFriendGetList);
			manager.AddReceive<StoC.FriendGetInviteList>("/Friend/GetInviteList", this.OnFriendGetInviteList);
			manager.AddReceive<StoC.FriendGetInvitedList>("/Friend/GetInvitedList", this.OnFriendGetInvitedList);
			manager.AddReceive<StoC.FriendGetRandomList>("/Friend/GetRandomList", this.OnFriendGetRandomList);
			manager.AddReceive<StoC.FriendSearch>("/Friend/Search", this.OnFriendSearch);
			manager.AddReceive<StoC.FriendInvite>("/Friend/Invite", this.OnFriendInvite);
			manager.AddReceive<StoC.FriendCancelInvite>("/Friend/CancelInvite", this.OnCancelInvite);
			manager.AddReceive<StoC.FriendAcceptInvite>("/Friend/AcceptInvite", this.OnFriendAcceptInvite);
			manager.AddReceive<StoC.FriendRejectInvite>("/Friend/RejectInvite", this.OnFriendRejectInvite);
			manager.AddReceive<StoC.FriendDelete>("/Friend/Delete", this.OnFriendDelete);
			manager.AddReceive<StoC.FriendSendPresent>("/Friend/SendPresent", this.OnFriendSendPresent);
		}

		public void OnFriendDelete(StoC.FriendDelete packet)
		{
			if (packet.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				// Going over the delete limit shows GameText entry 73007 in a plain OK box rather
				// than the generic error dialog.
				if (packet.ErrorCode == Share.E_ErrorCode.E_FriendDelete_OverMaxDeleteCount)
				{
					string text = GameText.GetText(73007);
					MessageBox.ShowOK(text, null, null);
				}
				else
				{
					RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				}
				return;
			}
			// The deleted friend is not removed locally; the full list is requested again and
			// OnFriendGetList stores the server's version.
			CtoS.FriendGetList networkPacket = new CtoS.FriendGetList();
			Http.Instance.Send(networkPacket, true, null);
		}

		public void OnFriendSendPresent(StoC.FriendSendPresent packet)
		{
			if (packet.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			LogicFriend logicFriend = LogicManager.Instance.Get2<LogicFriend>();
			// AllSendPresent runs first and IsAllSendPresent is read afterwards, so the friend
			// list is re-fetched only when the flag is still false after that call.
			logicFriend.AllSendPresent();
			if (!logicFriend.IsAllSendPresent)
			{
				CtoS.FriendGetList networkPacket = new CtoS.FriendGetList();
				Http.Instance.Send(networkPacket, true, null);
			}
		}

		public void OnFriendAcceptInvite(StoC.FriendAcceptInvite packet)
		{
			if (packet.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			// Accepting changes both the received-invite list and the friend list, so two requests
			// go out; each reply is handled separately by OnFriendGetInvitedList and
			// OnFriendGetList.
			CtoS.FriendGetInvitedList networkPacket = new CtoS.FriendGetInvitedList();
			Http.Instance.Send(networkPacket, true, null);
			CtoS.FriendGetList networkPacket2 = new CtoS.FriendGetList();
			Http.Instance.Send(networkPacket2, true, null);
		}

		public void OnFriendRejectInvite(StoC.FriendRejectInvite packet)
		{
			if (packet.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			// Rejecting only affects received invites, so only that list is refreshed.
			CtoS.FriendGetInvitedList networkPacket = new CtoS.FriendGetInvitedList();
			Http.Instance.Send(networkPacket, true, null);
		}

		public void OnCancelInvite(StoC.FriendCancelInvite packet)
		{
			if (packet.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			// Cancelling concerns an invite this user sent, so the sent-invite list is refreshed
			// instead.
			CtoS.FriendGetInviteList networkPacket = new CtoS.FriendGetInviteList();
			Http.Instance.Send(networkPacket, true, null);
		}

		public void OnFriendInvite(StoC.FriendInvite packet)
		{
			if (packet.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				// An already-invited target gets GameText entry 73011 instead of the generic error
				// dialog.
				if (packet.ErrorCode == Share.E_ErrorCode.E_FriendInvite_AlreadyInvite)
				{
					MessageBox.ShowOK(GameText.GetText(73011), null, null);
				}
				else
				{
					RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				}
				return;
			}
			LogicFriend logicFriend = LogicManager.Instance.Get2<LogicFriend>();
			// On success the search result is hidden through LogicFriend; no list is re-fetched
			// here.
			logicFriend.SetShowSearchResult(false);
		}

		public void OnFriendSearch(StoC.FriendSearch packet)
		{
			LogicFriend logicFriend = LogicManager.Instance.Get2<LogicFriend>();
			if (packet.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				// A search that finds no player shows GameText entry 73009; the success path takes
				// no further action in this handler.
				if (packet.ErrorCode == Share.E_ErrorCode.E_FriendSearch_NotFoundPlayer)
				{
					MessageBox.ShowOK(GameText.GetText(73009), null, null);
				}
				else
				{
					RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				}
				return;
			}
		}

		public void OnFriendGetList(StoC.FriendGetList packet)
		{
			if (packet.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			Friend userFriend = UserManager.Instance.GetFriend();
			// The server's list is stored under FRIEND; the other get-list handlers use the same
			// call with their own list type.
			userFriend.AddFriendList(FriendListType.FRIEND, packet.ListFriend);
		}

		public void OnFriendGetInviteList(StoC.FriendGetInviteList packet)
		{
			if (packet.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			Friend userFriend = UserManager.Instance.GetFriend();
			// Sent invites are stored under the CONNENT list type.
			userFriend.AddFriendList(FriendListType.CONNENT, packet.ListInviteFriend);
		}

		public void OnFriendGetInvitedList(StoC.FriendGetInvitedList packet)
		{
			if (packet.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			Friend userFriend = UserManager.Instance.GetFriend();
			// Received invites go through the same AddFriendList call with CONNENT.
			userFriend.AddFriendList(FriendListType.CONNENT, packet.ListInvitedFriend);
		}

		public void OnFriendGetRandomList(StoC.FriendGetRandomList packet)
		{
			if (packet.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			Friend userFriend = UserManager.Instance.GetFriend();
			// Random suggestions are stored under RANDOM.
			userFriend.AddFriendList(FriendListType.RANDOM, packet.ListFriend);
		}
	}
}

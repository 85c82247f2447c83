namespace Game.Lobby
{
	using UnityEngine;
	using Game.Network;
	using TORROVEL;
	using CtoS = Share.Packet.CtoS;
	using GUIFriendInfo = Game.GUI.GUIFriendInfo;

	/// <summary>
	/// 친구 창의 입력 : 모두에게 우정 포인트 보내기, 탭, 검색과 신청, 수락, 삭제 (응답은 FriendPacket 과 GUIFriend 가 처리한다)
	/// </summary>
	public class GUIFriendEvents : MonoBehaviour
	{
		// 아직 선물하지 않은 친구에게 차례로 보낸다 (응답마다 FriendPacket 이 LogicFriend.AllSendPresent 로 다음 친구에게 넘어간다)
		public void OnClickAllSendPresent()
		{
			LogicFriend logicFriend = IManager<LogicManager>.Instance.Get2<LogicFriend>();
			if (logicFriend.IsAllSendPresent)
				return;

			logicFriend.IsAllSendPresent = true;
			logicFriend.AllCurIndex = 0;
			logicFriend.AllSendPresent();
		}

		public void OnClickManageTab()
		{
			IManager<LogicManager>.Instance.Get2<LogicFriend>().ShowManageScene();
			SingleMonoBehaviour<Http>.Instance.Send(new CtoS.FriendGetList(), true, null);
		}

		// 친구 기능 탭 : 받은 신청 목록을 보여준다
		public void OnClickConnectTab()
		{
			LogicFriend logicFriend = IManager<LogicManager>.Instance.Get2<LogicFriend>();
			logicFriend.ShowConnectScene();
			logicFriend.ShowSubTab((int)E_Sub_Tab.SUBTAB_INVITED);
			SingleMonoBehaviour<Http>.Instance.Send(new CtoS.FriendGetInvitedList(), true, null);
		}

		public void OnClickSearch()
		{
			LogicFriend logicFriend = IManager<LogicManager>.Instance.Get2<LogicFriend>();
			if (!logicFriend.IsExcuteFriendName())
				return;

			SingleMonoBehaviour<Http>.Instance.Send(new CtoS.FriendSearch(logicFriend.GetFriendNickName()), true, null);
		}

		// 검색된 유저에게 친구 신청
		public void OnClickInvite()
		{
			LogicFriend logicFriend = IManager<LogicManager>.Instance.Get2<LogicFriend>();
			SingleMonoBehaviour<Http>.Instance.Send(new CtoS.FriendInvite(logicFriend.GetSearchAccountID(), logicFriend.GetSearchDBIndex()), true, null);
		}

		public void OnClickAccept(GameObject button)
		{
			GUIFriendInfo info = button.GetComponentInParent<GUIFriendInfo>();
			SingleMonoBehaviour<Http>.Instance.Send(new CtoS.FriendAcceptInvite(info.FriendID, info.DBIndex), true, null);
		}

		public void OnClickDelete(GameObject button)
		{
			GUIFriendInfo info = button.GetComponentInParent<GUIFriendInfo>();
			SingleMonoBehaviour<Http>.Instance.Send(new CtoS.FriendDelete(info.FriendID, info.DBIndex), true, null);
		}
	}
}

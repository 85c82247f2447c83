namespace Game.Lobby
{
	using UnityEngine;

	/// <summary>
	/// 친구 창의 입력 : 모두에게 우정 포인트 보내기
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
	}
}

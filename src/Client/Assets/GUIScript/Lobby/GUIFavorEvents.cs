using UnityEngine;
using Game.GUI;

namespace Game.Lobby
{
	// 호감도 : 선물 아이템 고르기/풀기, 선물하기 버튼
	public class GUIFavorEvents : MonoBehaviour
	{
		// 선물 목록의 아이템을 누른다. 쓸 수 없는 아이템(EXT_enable "0")과 10개 넘게는 고르지 않는다
		public void OnClickFavorItem()
		{
			GUIFavorInfo info = UIButton.current.GetComponent<GUIFavorInfo>();
			LogicFavor logic = IManager<LogicManager>.Instance.Get2<LogicFavor>();

			if (info.IsCheck)
			{
				logic.RemoveSendFavor(info.ItemID);
				info.ShowCheckMark(false);
			}
			else if (info.EXT_enable.text == "1" && logic.AddSendFavorList(info.ItemID, info.ItemIndex))
			{
				info.ShowCheckMark(true);
			}
			logic.SetSeletedCount();
		}

		// 선물하기 : 고른 아이템을 하나씩 보낸다 (고른 게 없으면 보내지 않는다)
		public void OnClickGiveFavor()
		{
			IManager<LogicManager>.Instance.Get2<LogicFavor>().SendFavorPacket();
		}
	}
}

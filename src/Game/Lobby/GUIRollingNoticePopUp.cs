/*
 * Popup that collects text lines into a UITextList. Hiding it also pops the current game logic
 * from the LogicManager.
 */
using TORROVEL;
using Game.Network;
using Share.Packet;
using Game.User;

namespace Game.Lobby
{
	// Note : 롤링 공지 팝업.
	public class GUIRollingNoticePopUp : GameGUIIElement
	{
		public UITextList EXT_TextList;

		public void Awake()
		{
		}

		public override void Show()
		{
			base.Show();
		}

		public void Clear()
		{
			EXT_TextList.Clear();
		}

		public override void Hide()
		{
			base.Hide();
			IManager<LogicManager>.Instance.PopGameLogic();
		}

		public override void OnBegin() {}
		public override void OnUpdate(){}
		public override void OnEnd() {}

		public void AddString(string text)
		{
			// Lines added while EXT_TextList is unassigned are dropped.
			if (null == EXT_TextList)
				return;

			EXT_TextList.Add(text);
		}
	}
}

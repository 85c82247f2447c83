/*
 * Checks the player's sudden event every frame and shows or hides its cyberworld button.
 * TryStartEvent hands out the pending event's stage and ID once.
 */
using UnityEngine;

namespace Game.Lobby
{
	public class SuddenlyEvent : GameLogicIElement
	{
		Game.User.SuddenlyEvent.Data m_data;
		Game.User.SuddenlyEvent m_suddenlyEvent;
		GUICyberworld m_uiCyberWorld;

		public SuddenlyEvent() {}

		public bool TryStartEvent(out int stageIndex, out int eventID)
		{
			if (m_data == null)
			{
				stageIndex = 0;
				eventID = 0;
				return false;
			}

			stageIndex = m_data.StageIndex;
			eventID = m_data.SuddenlyEventID;
			// Clearing the data makes a second call return false until OnUpdate fills it again.
			m_data = null;
			return true;
		}

		public override void OnBegin()
		{
			m_uiCyberWorld = GetGUIElement<GUICyberworld>();
			m_uiCyberWorld.SetSuddenlyEventButton(false);

			var info = IManager<UserManager>.Instance.Get<Game.User.Information>();
			m_suddenlyEvent = info.SuddenlyEvent;
		}

		public override void OnUpdate()
		{
			// The out argument writes m_data on every frame, so the stored event always matches
			// the latest check.
			if (! m_suddenlyEvent.IsBeginEvent(out m_data))
			{
				m_uiCyberWorld.SetSuddenlyEventButton(false);
				return;
			}

			m_uiCyberWorld.SetSuddenlyEventButton(true);
		}

		public override void OnEnd()
		{

		}
	}
}

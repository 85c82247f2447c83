/*
 * Lobby logic for draderex contents. OnBegin fetches its GUI element and the Inventory logic from
 * LogicManager. Show and Hide only forward to that GUI element, so OnBegin must run first.
 */
using UnityEngine;

namespace Game.Lobby
{
	public class DraderexContents : GameLogicIElement
	{
		private GUIDraderexContents				m_uiDraderexContents							= null;
		private Inventory						m_inventory									= null;

		public DraderexContents()
		{
		}
		
		public void Show()
		{
			m_uiDraderexContents.Show();
		}
		
		public void Hide()
		{
			m_uiDraderexContents.Hide();
		}
		
		public override void OnBegin()
		{
			m_uiDraderexContents							= GetGUIElement<GUIDraderexContents>(-1, string.Empty);
			m_inventory									= IManager<LogicManager>.Instance.Get<Inventory>();
		}

		public override void OnUpdate()
		{
		}

		public override void OnEnd()
		{
		}
	}
}

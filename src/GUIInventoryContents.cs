/*
 * Lobby inventory contents panel that shows and hides by toggling its own GameObject; its
 * lifecycle hooks do nothing.
 */
namespace Game.Lobby 
{
	using UnityEngine;

	public class GUIInventoryContents : GameGUIIElement
	{		
		public override void Show()
		{
			base.gameObject.SetActive(true);
		}
		
		public override void Hide()
		{
			base.gameObject.SetActive(false);
		}
		
		public override void OnBegin() {}
		public override void OnUpdate() {}	
		public override void OnEnd() {}
	}
}

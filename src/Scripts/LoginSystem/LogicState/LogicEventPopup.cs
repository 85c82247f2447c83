/*
 * Logic state that shows GUIEventPopup while active; the popup's Hide pops this state.
 */
using UnityEngine;

using Game.Title;

public class LogicEventPopup : GameLogicIElement
{
	public LogicEventPopup()
	{
		MyLogicState = LogicState.EventPopup;
		IsOverView = true;
	}
	
	public override void OnBegin()
	{
		GetGUIElement<GUIEventPopup>();
	}
	
	public override void OnEnd()
	{
		RemoveGUIElement();
	}
}

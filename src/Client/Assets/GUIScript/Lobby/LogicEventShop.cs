/*
 * Opens the event shop as an overview logic state, creating its GUI on begin and removing it on
 * end.
 */
using UnityEngine;

public class LogicEventShop : GameLogicIElement
{
	public LogicEventShop()
	{
		MyLogicState = LogicState.EventShop;
		IsOverView = true;
	}

	public override void OnBegin()
	{
		GetGUIElement<GUIEventShop>(-1, string.Empty);
	}

	public override void OnUpdate()
	{

	}

	public override void OnEnd()
	{
		RemoveGUIElement();
	}
}

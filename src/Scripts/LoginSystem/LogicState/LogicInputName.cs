/*
 * Logic state for name input that shows GUIInputName on begin and removes the element on end.
 */
using UnityEngine;

using Game;
using Game.Login;

public class LogicInputName : GameLogicIElement
{
	public LogicInputName()
	{
		MyLogicState = LogicState.InputName;
		IsOverView = true;
	}
	
	public override void OnBegin()
	{
		GetGUIElement<GUIInputName>();
	}
	
	public override void OnEnd()
	{
		RemoveGUIElement();
	}
}

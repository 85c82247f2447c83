/*
 * Logic state that shows GUILoginSelect; unlike the popup states, it leaves IsOverView unset.
 */
using UnityEngine;

using Game;
using Game.Login;

public class LogicLoginSelect : GameLogicIElement
{
	public LogicLoginSelect()
	{
		MyLogicState = LogicState.LoginSelect;
	}
	
	public override void OnBegin()
	{
		GetGUIElement<GUILoginSelect>();
	}
	
	public override void OnEnd()
	{
		RemoveGUIElement();
	}
}

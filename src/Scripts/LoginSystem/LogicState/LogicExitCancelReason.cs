/*
 * Logic state pushed and popped by GUILoginSelect.ExitCancelReason; it shows GUIExitCancelReason
 * while active.
 */
using UnityEngine;

public class LogicExitCancelReason : GameLogicIElement
{
	public LogicExitCancelReason()
	{
		MyLogicState = LogicState.ExitCancelReason;
		IsOverView = true;
	}
	
	public override void OnBegin()
	{	
		GetGUIElement<GUIExitCancelReason>();
	}
	
	public override void OnEnd()
	{
		RemoveGUIElement();
	}
}

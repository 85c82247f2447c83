/*
 * Logic state for the terms agreement, showing GUIAgreement on begin and removing it on end.
 */
using UnityEngine;

public class LogicAgreement : GameLogicIElement
{
	public LogicAgreement()
	{
		MyLogicState = LogicState.Agreement;
		IsOverView = true;
	}
	
	public override void OnBegin()
	{
		GetGUIElement<GUIAgreement>();
	}
	
	public override void OnEnd()
	{
		RemoveGUIElement();
	}
}

/*
 * Logic state that shows GUINoticePopup; LogicTitle pushes it and the popup's Hide pops it.
 */
using UnityEngine;
using Game.Title;

public class LogicNotice : GameLogicIElement
{
	public LogicNotice()
	{
		MyLogicState = LogicState.Notice;
		IsOverView = true;
	}

	public override void OnBegin()
	{
		GetGUIElement<GUINoticePopup>();
	}

	public override void OnEnd()
	{
		RemoveGUIElement();
	}
}

/*
 * Variant of LogicNotice that shows GUILNoticePopup and keeps the inherited OnEnd removal.
 */
using UnityEngine;

public class LogicLNotice : LogicNotice {
	public LogicLNotice()
	{
		MyLogicState = LogicState.LNotice;
		IsOverView = true;
	}

	public override void OnBegin()
	{
		GetGUIElement<GUILNoticePopup>();
	}
}

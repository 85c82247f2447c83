/*
 * Dialog holding the exit-cancel reason input, whose text GUITitleEvents.ExitCancelReason sends.
 * Show centres it and makes it active.
 */
using UnityEngine;

using Game.GUI;

public class GUIExitCancelReason : GameGUIIElement
{
	public UIInput EXT_ExitCancelReasonText;

	public override void Show()
	{
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.SetActive(true);
	}
	
	public override void Hide()
	{
		gameObject.SetActive(false);
	}

	public override void OnBegin()
	{
	}

	public override void OnUpdate()
	{
	}

	public override void OnEnd()
	{
	}
}

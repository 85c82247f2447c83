/*
 * Logic state for the Jalrivia login screen.
 */
using UnityEngine;

using Game;

public class LogicJalriviaLogin : GameLogicIElement
{
	public LogicJalriviaLogin()
	{
		MyLogicState = LogicState.JalriviaLogin;
		IsOverView = true;
	}
	
	public override void OnBegin()
	{
		// In the lobby the element is loaded under the name GUIJalriviaLoginLobby; elsewhere the
		// default is used.
		if (SceneBase.IsInLobby)
		{
			GetGUIElement<GUIJalriviaLogin>(0, "GUIJalriviaLoginLobby");
		}
		else
		{
			GetGUIElement<GUIJalriviaLogin>();
		}
	}
	
	public override void OnEnd()
	{
		RemoveGUIElement();
	}
}

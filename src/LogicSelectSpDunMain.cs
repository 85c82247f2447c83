/*
 * Screen logic state that opens GUISelectSpDunMain on begin, removes its GUI element on end and
 * does nothing per frame.
 */
using UnityEngine;
using Game;
using Game.User;
using Game.Table;
using Game.Lobby;

public class LogicSelectSpDunMain : GameLogicIElement
{
	public LogicSelectSpDunMain()
	{
		MyLogicState = LogicState.SelectSpDunMain;
	}

	public override void OnBegin()
	{
		GetGUIElement<GUISelectSpDunMain>();
	}

	public override void OnUpdate()
	{

	}

	public override void OnEnd()
	{
		RemoveGUIElement();
	}
}

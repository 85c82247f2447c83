/*
 * Logic state that creates the GUIInfinityMain element when it begins and removes it when it ends.
 */
using Game;
using Game.Lobby;
using UnityEngine;

public class LogicInfinityMain : GameLogicIElement
{
    public LogicInfinityMain()
    {
        MyLogicState = LogicState.InfinityMain;
    }

    public override void OnBegin()
    {
        GetGUIElement<GUIInfinityMain>(); 
    }

    public override void OnEnd()
    {
        RemoveGUIElement();
    }
}

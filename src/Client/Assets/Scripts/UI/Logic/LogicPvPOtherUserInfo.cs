/*
 * Shows another player's PvP info as an overlay logic. PushPvpOtherUserInfo stores the player data
 * on the shared logic instance before pushing it, OnBegin fetches the GUI, and OnEnd clears the
 * data.
 */
using UnityEngine;
using Game;
using Game.Lobby;

public class LogicPvPOtherUserInfo : GameLogicIElement
{
	public LogicPvPOtherUserInfo()
	{
        MyLogicState = LogicState.PvPOtherUserInfo;
        IsOverView = true;
	}

    private Share.Packet.PvpMatchUserInfo m_otheruserInfo;
    public override void OnBegin()
    {
        var pvpOtherUserInfo = GetGUIElement<GUIPvPOtherUserInfo>();
    }

    public override void OnUpdate()
    {
    }

    public override void OnEnd()
    {
        m_otheruserInfo = null;

        RemoveGUIElement();
    }

    public Share.Packet.PvpMatchUserInfo OtherUserInfo
    {
        get { return m_otheruserInfo; }
        set { m_otheruserInfo = value; }
    }

    /// <summary>
    /// The info is stored before the push, so the logic already holds it when it becomes active.
    /// </summary>
    public static void PushPvpOtherUserInfo(Share.Packet.PvpMatchUserInfo info)
    {
        var logic = IManager<LogicManager>.Instance.Get2<LogicPvPOtherUserInfo>();
        logic.OtherUserInfo = info;
        IManager<LogicManager>.Instance.PushGameLogic<LogicPvPOtherUserInfo>(logic);
    }
}

/*
 * A popup logic state that opens the reward selection window for one mail. PushMailSelectReward
 * fills in the mail and reward indexes and pushes the state; OnBegin then resets the window and
 * loads it with those indexes.
 */
using Game;

using Game.GUI;
using Game.Table;
using Game.User;

using Share;

using UnityEngine;

public class LogicMailSelectReward : GameLogicIElement
{
    #region LogicAPI
    public LogicMailSelectReward()
    {
        MyLogicState = LogicState.MailSelectReward;
        IsPopup = true;
    }
    public long MailIndex { get; set; }
    public int RewardIndex { get; set; }

    public override void OnBegin()
    {
        Game.Lobby.GUIMail_SelectRewardWindow window = GetGUIElement<Game.Lobby.GUIMail_SelectRewardWindow>();
        window.Clear();
        window.SetMailIndex(MailIndex);
        window.UpdateRewardItem(RewardIndex);
    }
    public override void OnEnd()
    {
        RemoveGUIElement();
    }
    /// <summary>
    /// Resets the current selection before showing the chosen item's info.
    /// </summary>
    public void SelectDraderexInfo(int itemindex, int draderexlevel)
    {
        Game.Lobby.GUIMail_SelectRewardWindow window = MyGUIElement as Game.Lobby.GUIMail_SelectRewardWindow;
        window.ClearSelect();
        window.UpdateSelectedItemInfo(itemindex, draderexlevel);
    }
    public static void PushMailSelectReward(long mailindex , int rewardindex)
    {
        // The properties are set before the push because OnBegin reads them when the state starts.
        LogicMailSelectReward logic = IManager<LogicManager>.Instance.Get2<LogicMailSelectReward>();
        logic.MailIndex = mailindex;
        logic.RewardIndex = rewardindex;
        IManager<LogicManager>.Instance.PushGameLogic<LogicMailSelectReward>(logic, true);
    }
    #endregion
}

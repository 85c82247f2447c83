/*
 * Holds the PvP main screen state. It fetches the main GUI on begin and fetches the reward window
 * on first use. It also keeps the list of matched opponents and a flag that turns false for 60
 * seconds after it is cleared.
 */
using UnityEngine;
using System.Collections;
using Game;
using Game.Lobby;
using System.Collections.Generic;
using Share;
using fastJSON;

public class LogicPvPMain : GameLogicIElement
{
    private enum GUI_STATE
    {
        MAIN = 0,
        REWARD,
    }

    private GUIPvPRewardWindow m_rewardWindow = null;

    /// <summary>
    /// Fetched on first access and cached; GUI_STATE.REWARD is the element index.
    /// </summary>
    private GUIPvPRewardWindow RewardWindow
    {
        get
        {
            if (m_rewardWindow == null)
            {
                m_rewardWindow = GetGUIElement<GUIPvPRewardWindow>((int)GUI_STATE.REWARD);
            }

            return m_rewardWindow;
        }
    }

    private List<Share.Packet.PvpMatchUserInfo> mOhterUserInfoList = new List<Share.Packet.PvpMatchUserInfo>();

    public List<Share.Packet.PvpMatchUserInfo> OtherUserInfoList
    {
        get { return mOhterUserInfoList; }
        set { mOhterUserInfoList = value; }
    }

    public LogicPvPMain()
    {
        MyLogicState = LogicState.PvPMain;
    }

    public override void OnBegin()
    {
        var pvpMainGui = GetGUIElement<GUIPvPMain>((int)GUI_STATE.MAIN);
    }

    public override void OnUpdate()
    {
    }

    public override void OnEnd()
    {
        RemoveGUIElement();
    }

    public void RewardWindowView(bool view)
    {
        if (view == true)
        {
            RewardWindow.Show();
        }
        else
        {
            RewardWindow.Hide();
        }
    }

    private bool mbUpdateRefresh = true;
    /// <summary>
    /// Setting false zeroes the timer and restarts CheckUpdateTime, stopping any running copy first
    /// so the 60 seconds count from zero. Setting true only stores the flag.
    /// </summary>
    public bool UpdateRefresh
    {
        get { return mbUpdateRefresh; }
        set
        {
            mbUpdateRefresh = value;
            if(value == false)
            {
                mCurRefreshTime = 0.0f;
                StopCoroutine("CheckUpdateTime");
                StartCoroutine("CheckUpdateTime");
            }
        }
    }

    private float mCurRefreshTime = 0.0f;
    /// <summary>
    /// Adds each frame's time until 60 seconds have built up. It then sets the backing field, not
    /// the property, so no new timer starts, and exits.
    /// </summary>
    private IEnumerator CheckUpdateTime()
    {
        while (true)
        {
            mCurRefreshTime += Time.deltaTime;
            if (mCurRefreshTime >= 60.0f)
            {
                mbUpdateRefresh = true;
                mCurRefreshTime = 0.0f;
                break;
            }
            yield return new WaitForEndOfFrame();
        }
    }
}

/*
 * Drives the friend screen as a logic state, forwarding most requests to the GUIFriend element
 * fetched in OnBegin and reading the friend and random-user lists from the user manager.
 * PushLogicFriend sets the list type before pushing the state. The sort popup handler restores the
 * saved sort choice on its first call and saves every later one. Presents to all friends go out
 * one request per AllSendPresent call, with AllCurIndex carrying progress between calls. OnUpdate
 * clears RefreshRandom sixty seconds after it was set.
 */
using Game;
using Game.Lobby;
using Game.Network;
using Game.Table;
using Game.User;
using Share;
using Share.Packet;
using CtoS = Share.Packet.CtoS;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LogicFriend : GameLogicIElement
{
public Game.User.FriendListType CurrentFriendListType { get; set; }

/// <summary>
/// Assigned in OnBegin, so the forwarding methods below need OnBegin to have run first.
/// </summary>
private GUIFriend m_uiFriend;

private FriendData m_selectFriend;

public LogicFriend()
{
MyLogicState = LogicState.Friend;
IsOverView = true;
}

public FriendData SelectedFriend
{
get { return m_selectFriend; }
}

/// <summary>
/// Write-only: it only updates the label, and Unity's bool check skips a missing or destroyed
/// element.
/// </summary>
public string SortType
{
set 
{
if (m_uiFriend)
this.m_uiFriend.EXT_SortType.text = value;
}
}
/// <summary>
/// The instance comes from the manager and gets its list type before the push, so the state begins
/// with the requested type.
/// </summary>
public static void PushLogicFriend(Game.User.FriendListType type)
{
LogicFriend logicFriend = IManager<LogicManager>.Instance.Get2<LogicFriend>();
logicFriend.CurrentFriendListType = type;
IManager<LogicManager>.Instance.PushGameLogic<LogicFriend>(logicFriend);
}

/// <summary>
/// Works on the manager's instance rather than this one. On the first call a non-empty saved
/// "FriendSortType" overrides the popup's value, which restores the earlier choice. Either way the
/// value is shown, saved and applied.
/// </summary>
public void SelectPopupSort()
{
if ((UIPopupList.current != null))
{
LogicFriend logicFriend = IManager<LogicManager>.Instance.Get2<LogicFriend>();
string text = UIPopupList.current.value;

if (!logicFriend.IsFirstValueSetType)
{
string input_friend_sort_type = SaveData.Instance.GetString("FriendSortType", string.Empty);

if (!string.IsNullOrEmpty(input_friend_sort_type))
text = input_friend_sort_type;

logicFriend.IsFirstValueSetType = true;
}

logicFriend.SortType = text;
SaveData.Instance.SetString("FriendSortType", text);
logicFriend.SortFriendList(text);
}
}

/// <summary>
/// While true, OnUpdate adds elapsed time to RefreshTime, and ShowSubTab(0) redraws the random
/// list.
/// </summary>
public bool RefreshRandom;
public float RefreshTime = 0;
public bool IsAllSendPresent = false;
public int AllCurIndex = 0;
public bool IsFirstValueSetType = false;
/// <summary>
/// Sends at most one request per call and resumes from AllCurIndex. Example: with Present flags
/// [true, false, false], call one sends index 1 and stores 2, call two sends index 2 and stores 3,
/// and call three finds 3 &gt;= 3 and resets. The list is rebuilt from the dictionary on every
/// call, so indices assume the list has not changed in between.
/// </summary>
public void AllSendPresent()
{
        if (!IsAllSendPresent)
        {
            return;
        }

        List<FriendData> list = GetFriendList();

        if (AllCurIndex >= list.Count)
        {
            IsAllSendPresent = false;
            AllCurIndex = 0;
            return;
        }


        bool isSendpresent = false;

        for (int i = AllCurIndex; i < list.Count; ++i)
        {
            FriendData item = list[i];

            // Friends already marked as having a present are skipped.
            if (item.Present == false)
            {
                AllCurIndex = i + 1;

                // 서버에 선물요청
                TORROVEL.SingleMonoBehaviour<Http>.Instance.Send(new CtoS.FriendSendPresent(item.FriendID, item.DBIndex), true, null);
                isSendpresent = true;

                break;
            }
        }

        // No unsent friend remains from the saved index, so the run stops and resets.
        if (!isSendpresent)
        {
            IsAllSendPresent = false;
            AllCurIndex = 0;
            return;
        }

    
}

    
    /// <summary>
    /// 현재 MainTab의 탭 상태를 알아 본다.
    /// </summary>
    /// <returns>MainTab 정보를 리턴.</returns>
    public Game.Lobby.E_Main_Tab GetMainTab()
    {
        return m_uiFriend.CurrentMainTab;
    }

    /// <summary>
    /// 현재 SubTab의 탭 상태를 알아 본다.
    /// </summary>
    /// <returns>SubTab 정보를 리턴.</returns>
    public Game.Lobby.E_Sub_Tab GetSubTab()
    {
        return m_uiFriend.CurrentSubTab;
    }

    /// <summary>
    /// 다른 로직에서 이동했을시 검색을 자동으로 해주기 때문에 위함.
    /// </summary>
    /// <param name="nickname">닉네임.</param>
    public void SetFindNickname(string nickname)
    {
        m_uiFriend.SetInputText(nickname);
    }

    // Sub탭 이동 처리 요청 -- SubTab 변경.
    public void ShowSubTab(int nIndex)
    {
        m_uiFriend.ShowSubTab(nIndex);

        //# 랜덤 유저 리스르를 갱신하는 로직일때는 메시지를 날리지 않는다.
        if (nIndex == 0 && RefreshRandom == true)
        {
            UIUpdateRandomList();
        }
    }

    public void UIUpdateRandomList()
    {
        m_uiFriend.UIUpdateConnectList(this.GetRandomList());
    }

    /// <summary>
    /// Copies the dictionary values into a new list on every call.
    /// </summary>
    private List<FriendData> GetFriendList()
    {

        Game.User.Friend friendData = IManager<UserManager>.Instance.GetFriend();

        return friendData.FriendList.Values.ToList();

    }

    private List<FriendData> GetRandomList()
    {
        Game.User.Friend friendData = Game.IManager<UserManager>.Instance.GetFriend();

        return friendData.RandomList.Values.ToList();
    }

    public void SortFriendList(string sortValue)
    {
        m_uiFriend.SortFriendList(sortValue, GetFriendList());
    }

    /// <summary>
    /// 친구 탭 진입 UI표시 해달라는 요청.
    /// </summary>
    public void ShowManageScene()
    {
        m_uiFriend.ShowManageScene();
    }

    public void ShowConnectScene()
    {
        m_uiFriend.ShowConnectScene();
    }

    public void Show()
    {
        m_uiFriend.Show();
    }

    public void Hide()
    {
        m_uiFriend.Hide();
    }

    public void InitToggle(int offset)
    {
        m_uiFriend.InitToggle(offset);
    }

    public void HideFriendList()
    {
        m_uiFriend.HideFriendList();
    }

    public void ShowSearchFriend()
    {
        m_uiFriend.ShowSearchFriend();
    }

    public void HideSearchFriend()
    {
        m_uiFriend.HideSearchFriend();
    }

    public void SetShowSearchResult(bool flag)
    {
        m_uiFriend.SetShowSearchResult(flag);
    }

    public int GetSearchDBIndex()
    {
        return m_uiFriend.SearchDBIndex;
    }

    public int GetSearchAccountID()
    {
        return m_uiFriend.SearchAccountID;
    }

    public string GetFriendNickName()
    {
        return m_uiFriend.GetInputFriendNickName();
    }

    public void ClearSearchFriend()
    {
        m_uiFriend.ClearSearchFriendInput();
    }

    public void DeleteFriendListAll()
    {
        m_uiFriend.DeleteFriendListAll();
    }

    public bool IsDeleteFriend()
    {
        // True only once a friend has been selected.
        return m_selectFriend == null ? false : true;
    }

    public bool IsExcuteFriendName()
    {
        return GetFriendNickName().Length > 0 ? true : false;
    }

    /// <summary>
    /// Returns false until FRIEND_USE_WAIT_TIME seconds have passed since time. Example: a time 30
    /// seconds ago gives false whenever the wait is above 30.
    /// </summary>
    public bool IsExecuteHelper(DateTime time)
    {
        TimeSpan span = DateTime.Now.Subtract(time);

        if (Const_Friend.FRIEND_USE_WAIT_TIME > span.TotalSeconds)
        {
            return false;
        }

        return true;
    }

#region IGameLogic override funcs

    public override void OnBegin()
    {
        m_uiFriend = GetGUIElement<GUIFriend>();
    }

    public override void OnUpdate()
    {
        if (RefreshRandom == true)
        {
            RefreshTime += Time.deltaTime;

            if (RefreshTime >= 60.0f)
            {
                RefreshRandom = false;
                RefreshTime = 0.0f;
            }
        }
    }

    public override void OnEnd()
    {
        RemoveGUIElement();
    }

#endregion
}

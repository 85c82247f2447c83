/*
 * Login notice popup that loads a web page and lets the player toggle a stored don't-show flag.
 * Hiding the popup also pops the current game logic.
 */
using System;
using UnityEngine;

/// <summary>
/// 로그인 창에 모든 기능을 넣을 수는 없었다.
/// 이 창은 로그인시 나타나는 프로모션 창 기능을 한다.
/// </summary>
public class GUILNoticePopup : GUIWebPopUPBase
{
    private const string mNorticeURL = "http://static.notices.example/shared/DradeRexHtml/notice/notice.html";
    public GameObject EXT_CheckBox;
    int mDontShowDay; //0:today will open

    public override void OnBegin()
    {
        base.OnBegin();

        // With no saved key, mDontShowDay stays 0 and the checkbox keeps whatever state the scene
        // gave it.
        if (PlayerPrefs.HasKey("DayOnceEventPopUPShow"))
        {
            mDontShowDay = PlayerPrefs.GetInt("DayOnceEventPopUPShow");

            if (mDontShowDay == 1)
            {
                EXT_CheckBox.SetActive(true);
            }
            else
            {
                EXT_CheckBox.SetActive(false);
            }
        }
        
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }

    public override void OnEnd()
    {
        base.OnEnd();
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
        Game.IManager<LogicManager>.Instance.PopGameLogic();
    }

    public void OnClickDayDontShow_Event()
    {
        // Each click flips the flag between 0 and 1, saving the value and updating the checkbox
        // together.
        if (mDontShowDay == 0)
        {
            PlayerPrefs.SetInt("DayOnceEventPopUPShow", 1);
            mDontShowDay = 1;
            EXT_CheckBox.SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("DayOnceEventPopUPShow", 0);
            mDontShowDay = 0;
            EXT_CheckBox.SetActive(false);
        }

        // The day of the month is stored on every click, whichever way the flag was turned.
        PlayerPrefs.SetInt("DayOnceEventPopUPDay", DateTime.Now.Day);

        PlayerPrefs.Save();
    }

    protected override string GetURL()
    {
        // The timestamp query value changes every second, so each request URL differs from earlier
        // ones.
        string url = string.Format("{0}?vs={1}", mNorticeURL, DateTime.Now.ToString("yyyyMMddHHmmss"));
        return url;
    }
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 뒤로 가기 버튼. 켜져 있는 것 중 마지막에 켜진 버튼이 뒤로 가기(백 키)를 받는다.
/// </summary>
public class PreviousButton : MonoBehaviour
{
    static List<PreviousButton> m_buttons = new List<PreviousButton>();

    public static PreviousButton GetPrevButton()
    {
        for (int i = m_buttons.Count - 1; i >= 0; --i)
        {
            PreviousButton button = m_buttons[i];
            if (button != null && button.gameObject.activeInHierarchy)
            {
                return button;
            }
        }
        return null;
    }

    void OnEnable()
    {
        m_buttons.Remove(this);
        m_buttons.Add(this);
    }

    void OnDisable()
    {
        m_buttons.Remove(this);
    }

    void OnDestroy()
    {
        m_buttons.Remove(this);
    }

    /// <summary>
    /// 버튼을 누른 것처럼 onClick 을 실행한다
    /// </summary>
    public void CallButton()
    {
        gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }
}

/*
 * Keeps one shared confirm/cancel popup, built by Init and destroyed by Final. UnderlineText fills
 * its labels, and ShowOKCancel shows it with the action to run on OK.
 */
using UnityEngine;
using System;

namespace Game.GUI
{
    /// <summary>
    /// 확인/취소 팝업 (제목, 본문, 밑줄 문구)
    /// </summary>
    public class Popup
    {
        static GameObject m_root = null;
        static GameObject m_popup = null;
        static Action m_ok = null;

        public static void Init(GameObject root, string prefabName)
        {
            m_root = root;
            var prefab = Resources.Load(prefabName) as GameObject;
            m_popup = GameObject.Instantiate(prefab) as GameObject;
            m_popup.transform.parent = m_root.transform;
            m_popup.transform.localScale = Vector3.one;

            var popup = m_popup.GetComponent<PopupPrefab>();
            // The button handlers are wired once here, so each show only needs to set m_ok.
            popup.EXT_OKButton.onClick.Add(new EventDelegate(OnOK));
            popup.EXT_CancelButton.onClick.Add(new EventDelegate(OnCancel));

            // It starts hidden until ShowOKCancel.
            m_popup.SetActive(false);
        }

        public static void Final()
        {
            GameObject.Destroy(m_popup);
            m_popup = null;
            m_root = null;
        }

        public static void ShowOKCancel(Action okProc)
        {
            m_ok = okProc;
            m_popup.SetActive(true);
        }

        public static void UnderlineText(string title, string text, string underline)
        {
            var popup = m_popup.GetComponent<PopupPrefab>();
            popup.EXT_Title.text = title;
            popup.EXT_Text.text = text;
            popup.EXT_UnderlineText.text = underline;
        }

        static void OnOK()
        {
            Action ok = m_ok;
            // The callback is cleared before it runs, so a callback that opens the popup again
            // keeps its own new action.
            m_ok = null;
            m_popup.SetActive(false);
            if (ok != null)
            {
                ok();
            }
        }

        static void OnCancel()
        {
            // Cancel drops the stored action without calling it.
            m_ok = null;
            m_popup.SetActive(false);
        }
    }
}

using UnityEngine;
using System;

namespace Game.GUI
{
    public class MessageBox
    {
        /// <summary>
        /// Holds the handlers for one pooled box. OnOK and OnCancel are static and shared by every
        /// box, so each box keeps its own pair here.
        /// </summary>
        public class CallbackIdentity : MonoBehaviour
        {
            public System.Action OK;
            public System.Action Cancel;
        }

        static GameObject m_root;
        static GameObject m_prefab = null;
        static TORROVEL.PrefabPool m_pool;
        static int m_depth = 0;
        public static bool IsActive = false; //MessageBox 활성화


        /// <summary>
        /// Must run before any Show call, since every Show requests a box from m_pool and parents
        /// it under m_root.
        /// </summary>
        public static void Init(GameObject root, string prefabName)
        {
            m_root = root;
            m_prefab = Resources.Load(prefabName) as GameObject;
            // AttachCallback is handed to the pool so that each box it creates gets its identity
            // component and button handlers wired once.
            m_pool = new TORROVEL.PrefabPool(m_prefab, AttachCallback, null, null, false);
        }

        public static void Final()
        {
            m_pool.Release();
            m_prefab = null;
            m_root = null;
        }

        public static void ShowOKCancel_S(string text ,System.Action okProc,System.Action cancelProc, string okText, string cancelText, bool IsCloseButton = true )
        {//포인트 구매시 닫기버튼이 별도랑 겹침 ㅡㅡ;;
            var box = m_pool.Request();

            var direction = box.GetComponent<UIScaleDirecting>();
            if (null == direction)
            {
                box.AddComponent<UIScaleDirecting>();
            }

            var panel = box.GetComponent<UIPanel>();
            // m_depth grows by one on every show, so a box shown later gets a larger offset than
            // one shown earlier. The first show adds 0 and the next adds 1.
            panel.depth += m_depth++;

            var prefab = box.GetComponent<MessageBoxPrefab>();
            // The null check stops a reused box from gaining a second PreviousButton each time it
            // is shown.
            if (prefab.EXT_CancelButton.gameObject.GetComponent<PreviousButton>() == null)
            {
                prefab.EXT_CancelButton.gameObject.AddComponent<PreviousButton>();
            }

            // A pooled box keeps whatever button layout its last use left behind, so every button
            // state is set explicitly here.
            prefab.EXT_OKButton.gameObject.SetActive(true);
            prefab.EXT_CancelButton.gameObject.SetActive(true);
            prefab.EXT_ConfirmButton.gameObject.SetActive(false);
            prefab.EXT_CancelButton1.gameObject.SetActive(IsCloseButton);
            prefab.EXT_Text.text = text;

            prefab.EXT_OKText.text = okText;
            prefab.EXT_CancelText.text = cancelText;

            box.SetActive(true);

            UITweener tween = box.GetComponentInChildren<UITweener>();
            if (tween != null)
            {
                // Rewinding first makes a reused box replay its opening tween from the start
                // instead of staying at its finished pose.
                tween.ResetToBeginning();
                tween.PlayForward();
            }

            // The handlers must be replaced on every show, or a reused box would fire the previous
            // caller's actions.
            CallbackIdentity idenity = box.GetComponent<CallbackIdentity>();
            idenity.OK = okProc;
            idenity.Cancel = cancelProc;

            // Setting transform.parent keeps the world scale, which can change localScale, so
            // scale is reset to one after reparenting.
            box.transform.parent = m_root.transform;
            box.transform.position = Vector3.zero;
            box.transform.localScale = Vector3.one;
            IsActive = true;
        }

        /// <summary>
        /// okText and cancelText are keys for GameText.GetText, not display strings. ShowOKCancel_S
        /// takes literal strings instead.
        /// </summary>
        public static void ShowOKCancel(string text, System.Action okProc, System.Action cancelProc = null, int okText=70030, int cancelText=70031, bool IsCloseButton = true, NGUIText.Alignment align = NGUIText.Alignment.Automatic)
        {
            var box = m_pool.Request();

            var direction = box.GetComponent<UIScaleDirecting>();
            if (null == direction)
            {
                box.AddComponent<UIScaleDirecting>();
            }

            var panel = box.GetComponent<UIPanel>();
            panel.depth += m_depth++;

            var prefab = box.GetComponent<MessageBoxPrefab>();
            if (prefab.EXT_CancelButton.gameObject.GetComponent<PreviousButton>() == null)
            {
                prefab.EXT_CancelButton.gameObject.AddComponent<PreviousButton>();
            }

            prefab.EXT_OKButton.gameObject.SetActive(true);
            prefab.EXT_CancelButton.gameObject.SetActive(true);
            prefab.EXT_ConfirmButton.gameObject.SetActive(false);
            prefab.EXT_CancelButton1.gameObject.SetActive(IsCloseButton);
            prefab.EXT_Text.text = text;
            prefab.EXT_Text.alignment = align;

            prefab.EXT_OKText.text = GameText.GetText(okText);
            prefab.EXT_CancelText.text = GameText.GetText(cancelText);

            box.SetActive(true);

            UITweener tween = box.GetComponentInChildren<UITweener>();
            if (tween != null)
            {
                tween.ResetToBeginning();
                tween.PlayForward();
            }

            CallbackIdentity idenity = box.GetComponent<CallbackIdentity>();
            idenity.OK = okProc;
            idenity.Cancel = cancelProc;

            box.transform.parent = m_root.transform;
            box.transform.position = Vector3.zero;
            box.transform.localScale = Vector3.one;
            IsActive = true;
        }

        /// <summary>
        /// Returns the box so the caller keeps a reference to it. The only button is Confirm, and
        /// it routes to confirmProc.
        /// </summary>
        public static GameObject ShowError(string text, System.Action confirmProc = null)
        {
            var box = m_pool.Request();

            var direction = box.GetComponent<UIScaleDirecting>();
            if (null == direction)
            {
                box.AddComponent<UIScaleDirecting>();
            }

            var panel = box.GetComponent<UIPanel>();
            panel.depth += m_depth++;

            var prefab = box.GetComponent<MessageBoxPrefab>();
            prefab.gameObject.AddComponent<UIScaleDirecting>();

            if (prefab.EXT_ConfirmButton.gameObject.GetComponent<PreviousButton>() == null)
            {
                prefab.EXT_ConfirmButton.gameObject.AddComponent<PreviousButton>();
            }

            prefab.EXT_OKButton.gameObject.SetActive(false);
            prefab.EXT_CancelButton.gameObject.SetActive(false);
            prefab.EXT_CancelButton1.gameObject.SetActive(false);
            prefab.EXT_ConfirmButton.gameObject.SetActive(true);
            prefab.EXT_Text.text = text;

            box.SetActive(true);

            UITweener tween = box.GetComponentInChildren<UITweener>();
            if (tween != null)
            {
                tween.ResetToBeginning();
                tween.PlayForward();
            }

            CallbackIdentity idenity = box.GetComponent<CallbackIdentity>();
            idenity.OK = confirmProc;
            // Neither cancel button is active in this layout, and clearing Cancel drops any
            // handler left over from the last use.
            idenity.Cancel = null;

            box.transform.parent = m_root.transform;
            box.transform.position = Vector3.zero;
            box.transform.localScale = Vector3.one;
            return box;
        }

        public static void ShowOK(string text, System.Action confirmProc = null, System.Action cancelProc = null)
        {
            var box = m_pool.Request();

            var direction = box.GetComponent<UIScaleDirecting>();
            if (null == direction)
            {
                box.AddComponent<UIScaleDirecting>();
            }

            var panel = box.GetComponent<UIPanel>();
            panel.depth += m_depth++;

            var prefab = box.GetComponent<MessageBoxPrefab>();
            prefab.gameObject.AddComponent<UIScaleDirecting>();

            if (prefab.EXT_ConfirmButton.gameObject.GetComponent<PreviousButton>() == null)
            {
                prefab.EXT_ConfirmButton.gameObject.AddComponent<PreviousButton>();
            }
            prefab.EXT_OKButton.gameObject.SetActive(false);
            prefab.EXT_CancelButton.gameObject.SetActive(false);
            prefab.EXT_ConfirmButton.gameObject.SetActive(true);
            prefab.EXT_Text.text = text;

            box.SetActive(true);

            UITweener tween = box.GetComponentInChildren<UITweener>();
            if (tween != null)
            {
                tween.ResetToBeginning();
                tween.PlayForward();
            }

            CallbackIdentity idenity = box.GetComponent<CallbackIdentity>();
            idenity.OK = confirmProc;
            idenity.Cancel = cancelProc;

            box.transform.parent = m_root.transform;
            box.transform.position = Vector3.zero;
            box.transform.localScale = Vector3.one;
        }

        public static void ShowConfirm(string text, System.Action confirmProc, NGUIText.Alignment align = NGUIText.Alignment.Automatic)
        {
            var box = m_pool.Request();

            var direction = box.GetComponent<UIScaleDirecting>();
            if (null == direction)
            {
                box.AddComponent<UIScaleDirecting>();
            }

            var panel = box.GetComponent<UIPanel>();
            panel.depth += m_depth++;

            var prefab = box.GetComponent<MessageBoxPrefab>();
            if (prefab.EXT_ConfirmButton.gameObject.GetComponent<PreviousButton>() == null)
            {
                prefab.EXT_ConfirmButton.gameObject.AddComponent<PreviousButton>();
            }
            prefab.EXT_OKButton.gameObject.SetActive(false);
            prefab.EXT_CancelButton.gameObject.SetActive(false);
            prefab.EXT_ConfirmButton.gameObject.SetActive(true);
            prefab.EXT_Text.text = text;
            prefab.EXT_Text.alignment = align;

            box.SetActive(true);

            UITweener tween = box.GetComponentInChildren<UITweener>();
            if (tween != null)
            {
                tween.ResetToBeginning();
                tween.PlayForward();
            }

            CallbackIdentity idenity = box.GetComponent<CallbackIdentity>();
            idenity.OK = confirmProc;
            // Cancel is also bound to confirmProc, so the action runs whichever close path the
            // user takes.
            idenity.Cancel = confirmProc;

            box.transform.parent = m_root.transform;
            box.transform.position = Vector3.zero;
            box.transform.localScale = Vector3.one;
        }

        public static void ShowConfirm(string text, NGUIText.Alignment align = NGUIText.Alignment.Automatic)
        {
            var box = m_pool.Request();

            var direction = box.GetComponent<UIScaleDirecting>();
            if (null == direction)
            {
                box.AddComponent<UIScaleDirecting>();
            }

            var panel = box.GetComponent<UIPanel>();
            panel.depth += m_depth++;

            var prefab = box.GetComponent<MessageBoxPrefab>();
            if (prefab.EXT_ConfirmButton.gameObject.GetComponent<PreviousButton>() == null)
            {
                prefab.EXT_ConfirmButton.gameObject.AddComponent<PreviousButton>();
            }
            prefab.EXT_OKButton.gameObject.SetActive(false);
            prefab.EXT_CancelButton.gameObject.SetActive(false);
            prefab.EXT_ConfirmButton.gameObject.SetActive(true);
            prefab.EXT_Text.text = text;
            prefab.EXT_Text.alignment = align;

            box.SetActive(true);

            UITweener tween = box.GetComponentInChildren<UITweener>();
            if (tween != null)
            {
                tween.ResetToBeginning();
                tween.PlayForward();
            }

            CallbackIdentity idenity = box.GetComponent<CallbackIdentity>();
            // Both handlers are cleared so a reused box cannot run callbacks left over from an
            // earlier show.
            idenity.OK = null;
            idenity.Cancel = null;

            box.transform.parent = m_root.transform;
            box.transform.position = Vector3.zero;
            box.transform.localScale = Vector3.one;
        }

        static void OnOK()
        {
            // Buttons must be direct children of the box root, because the box is found as the
            // clicked button's parent. The callback runs before the box is hidden and returned to
            // the pool.
            GameObject box = UIButton.current.transform.parent.gameObject;
            var idenity = box.GetComponent<CallbackIdentity>();

            if (idenity.OK != null)
            {
                idenity.OK();
            }

            box.SetActive(false);
            m_pool.Return(box);
        }

        static void OnCancel()
        {
            GameObject box = UIButton.current.transform.parent.gameObject;
            var idenity = box.GetComponent<CallbackIdentity>();

            if (idenity.Cancel != null)
            {
                idenity.Cancel();
            }

            box.SetActive(false);
            m_pool.Return(box);
        }

        ///////////////////////////////////////////////////////////////////////
        static void AttachCallback(GameObject box)
        {
            // Each box gets exactly one CallbackIdentity. Show methods overwrite its fields rather
            // than adding another one.
            box.AddComponent<CallbackIdentity>();
            var text = box.GetComponent<MessageBoxPrefab>();
            // OK and Confirm share OnOK, and both cancel buttons share OnCancel. The active layout
            // decides which of them the user can reach.
            text.EXT_OKButton.onClick.Add(new EventDelegate(OnOK));
            text.EXT_ConfirmButton.onClick.Add(new EventDelegate(OnOK));

            text.EXT_CancelButton.onClick.Add(new EventDelegate(OnCancel));
            text.EXT_CancelButton1.onClick.Add(new EventDelegate(OnCancel));

            // New pool instances start hidden. They become visible only when a Show method
            // activates them.
            box.SetActive(false);
        }
    }
}

/*
 * Turns server error codes or raw error strings into modal message boxes. The two code-based
 * methods resolve the text the same way and differ only in whether an OK callback is passed. The
 * string overload instead shows an error box whose action returns to the Title scene through
 * SceneManager.
 */
using UnityEngine;

namespace Game
{
    public class RecvErrorProcess
    {
        public static void ErrorDialog_A(Share.E_ErrorCode code, System.Action action)
        {
            // NONE means success, so no dialog is shown and the action is never invoked.
            if (code == Share.E_ErrorCode.NONE) { return; }

            string text = string.Empty;
            // The ErrorString table text is used when a row exists and is non-null; otherwise the
            // enum name from code.ToString() is shown, for example for a code with no table row.
            if (Table.Manager.ContainsKey<Table.ErrorString>((int)code))
            {
                var errorTable = Table.Manager.Get<Table.ErrorString>((int)code);
                if (errorTable == null) { text = code.ToString(); }
                else { text = errorTable.Text; }
            }
            else
            {
                text = code.ToString();
            }

            Game.GUI.MessageBox.ShowOK(text, action, null);
        }

        public static void ErrorDialog(Share.E_ErrorCode code)
        {
            if (code == Share.E_ErrorCode.NONE) { return; }

            string text = string.Empty;
            if (Table.Manager.ContainsKey<Table.ErrorString>((int)code))
            {
                var errorTable = Table.Manager.Get<Table.ErrorString>((int)code);
                if (errorTable == null) { text = code.ToString(); }
                else { text = errorTable.Text; }
            }
            else
            {
                text = code.ToString();
            }

            Game.GUI.MessageBox.ShowOK(text, null, null);
        }

        static System.Action s_titleAction;
        public static GameObject ErrorDialog(string errString)
        {
            System.Action titleAction = delegate()
            {
                Game.SceneManager.Instance.ChangeScene(E_Scene.Title);
            };

            return GUI.MessageBox.ShowError(errString, titleAction);
        }
    }
}

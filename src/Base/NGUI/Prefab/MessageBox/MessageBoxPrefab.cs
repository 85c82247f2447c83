/*
 * Holds inspector-assigned references to a message box's four buttons and three labels, and has no
 * behaviour of its own.
 */
using UnityEngine;

namespace Game.GUI
{
    public class MessageBoxPrefab : MonoBehaviour
    {
        public UIButton EXT_OKButton;
        public UIButton EXT_CancelButton;
        public UIButton EXT_CancelButton1;
        public UIButton EXT_ConfirmButton;

        public UILabel EXT_Text;
        public UILabel EXT_OKText;
        public UILabel EXT_CancelText;
    }
}

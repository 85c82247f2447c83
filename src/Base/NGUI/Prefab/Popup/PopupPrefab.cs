/*
 * Holds the button and label references that Popup wires up and fills in.
 */
using UnityEngine;

namespace Game.GUI
{
    public class PopupPrefab : MonoBehaviour
    {
        public UIButton EXT_OKButton;
        public UIButton EXT_CancelButton;

        public UILabel EXT_Title;
        public UILabel EXT_Text;
        public UILabel EXT_UnderlineText;
    }
}

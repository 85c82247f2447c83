/*
 * Screen element for entering a nickname; it shows validation errors in a label, and its lifecycle
 * hooks do nothing.
 */
using UnityEngine;

namespace Game.Login
{
    class GUIInputName : GameGUIIElement
    {
        public UILabel EXT_ErrorMessage;

        public override void OnBegin()
        {
            
        }
        public override void OnUpdate()
        {
            
        }

        public override void OnEnd()
        {
            
        }

        /// <summary>
        /// Replaces the label text outright, so a blank string clears an earlier error.
        /// </summary>
        public void SetErrorMessage(string error)
        {
            EXT_ErrorMessage.text = error;
        }
    }
}

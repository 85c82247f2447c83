/*
 * Lobby GUI element whose Show, Hide and per-frame hooks do nothing. OnBegin calls Hide and then
 * places the object at the world origin.
 */
using UnityEngine;

namespace Game.Lobby
{
    public class GUIDetailCollection : GameGUIIElement
    {
        #region AddCode

        public override void Show()
        {

        }

        public override void Hide()
        {

        }

        public override void OnBegin()
        {
            Hide();
            
            this.transform.position = Vector3.zero;
        }

        public override void OnUpdate()
        {

        }

        public override void OnEnd()
        {

        }
        #endregion
    }
}

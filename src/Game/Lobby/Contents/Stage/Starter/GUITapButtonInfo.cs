using Game.SceneUtility;
using UnityEngine;

namespace Game.Lobby
{
    public class GUITapButtonInfo : MonoBehaviour
    {
        public UISprite FocusSpr;
        public UISprite UnFocusSpr;
    }   // end of class GUITapButtonInfo
}   // end of namespace Game.Lobby

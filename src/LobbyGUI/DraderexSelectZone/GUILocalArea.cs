/*
 * Plain, non-MonoBehaviour holder of an integer X and Y position.
 */
using UnityEngine;

namespace Game.Lobby
{
    public class GUILocalArea
    {
        public GUILocalArea() {}
        public int Xpos { get; set; }
        public int Ypos { get; set; }
    }
}

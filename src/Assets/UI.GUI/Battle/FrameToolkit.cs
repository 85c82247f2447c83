/*
 * Holds references to the camera, targeting and frame objects, together with a static skill cut-in
 * flag shared by every instance.
 */
using UnityEngine;

namespace Game.Battle
{
    public class FrameToolkit
    {
        public GameCamera                   GameCamera              { get; set; }
        public GameTargetting               Targetting              { get; set; }
        public GameFrame                    GameFrame               { get; set; }
        public static bool                  mbSkillCutinSimple      = false;
    }
}

/*
 * Holds the icon and level label for one in-game entry: SetDraderex fills them from a
 * type-specific icon index and a level, and ClearInfo blanks both.
 */
using UnityEngine;
using Game.SceneUtility;

namespace Game.Lobby
{
    public class GUIInGameDraderexInfo : MonoBehaviour
    {
        public UI2DSprite EXT_Icon = null;

        public UILabel EXT_Level = null;

        public void SetDraderex(int draderexIndex, int level)
        {
            EXT_Icon.sprite2D = IconResource.CreateIconSprite(Share.E_Type.DRADEREX, draderexIndex);
            // For example, a level of 7 shows as "Lv.7".
            EXT_Level.text = "Lv." + level.ToString();
        }

        public void ClearInfo()
        {
            EXT_Icon.sprite2D = null;
            EXT_Level.text = string.Empty;
        }
    }
}

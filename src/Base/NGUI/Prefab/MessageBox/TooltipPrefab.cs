/*
 * Exposes the tooltip's top, middle and bottom sprites to Tooltip, plus a width read from the root
 * UISprite.
 */
using UnityEngine;

namespace Game.GUI
{
    public class TooltipPrefab : MonoBehaviour
    {
        public UISprite EXT_TopSprite;
        public UISprite EXT_MidSprite;
        public UISprite EXT_BottomSprite;
        public int EXT_Tint = 10;
        public int GetWidth()
        {
            return this.GetComponent<UISprite>().width;
        }
    }
}

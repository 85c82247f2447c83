/*
 * Shows a one-line tooltip, taken from GameText by EXT_StringIndex, while this object is pressed
 * and hides it on release. Awake sets this up only when a UIWidget is on the same object. It
 * reuses or adds a UIEventTrigger, hooks press and release, and adds a BoxCollider matching the
 * widget's size if none exists.
 */
using UnityEngine;

namespace Game
{
    public class TooltipConnect : MonoBehaviour
    {
        public int EXT_StringIndex;

        void Awake()
        {
            UIWidget widget = this.GetComponent<UIWidget>();
            if (null == widget)
            {
                return;
            }

            UIEventTrigger uiTrigger = gameObject.GetComponent<UIEventTrigger>();
            if (null == uiTrigger)
            {
                uiTrigger = gameObject.AddComponent<UIEventTrigger>();
            }

            uiTrigger.onPress.Add(new EventDelegate(this.OnPress));
            uiTrigger.onRelease.Add(new EventDelegate(this.OnRelease));

            BoxCollider collider = gameObject.GetComponent<BoxCollider>();
            if (null == collider)
            {
                collider = gameObject.AddComponent<BoxCollider>();
                collider.size = new Vector2(widget.width, widget.height);
            }
        }

		void OnPress()
        {
            string text = GameText.GetText(EXT_StringIndex);
            
            Game.GUI.Tooltip.BeginTooltip();
            Game.GUI.Tooltip.AddText(text);
            // The tooltip is anchored to this object, whose UIWidget EndTooltip needs in order to
            // place the tooltip.
            Game.GUI.Tooltip.EndTooltip(gameObject);
		}

        void OnRelease()
        {
            Game.GUI.Tooltip.Hide();
        }

    }

}

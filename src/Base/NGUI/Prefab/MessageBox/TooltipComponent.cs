/*
 * Shows a multi-line tooltip while this object is pressed and hides it on release. Start picks the
 * sizing widget (Widget if set, otherwise this object's own), reuses or adds a UIEventTrigger to
 * hook press and release, and adds a BoxCollider sized to that widget if none exists. On press,
 * the component on the triggering object supplies its Texts to Tooltip's begin, add and end
 * sequence.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game.GUI
{
    public class TooltipComponent : MonoBehaviour
    {
        public GameObject Widget;
        public List<string> Texts = new List<string>();

        void Start()
        {
            UIWidget widget = ( null == Widget ) ? this.GetComponent<UIWidget>() : Widget.GetComponent<UIWidget>();
            // Without a widget no trigger or collider is set up, so the tooltip can never appear.
            if( null == widget )
            {
                return;
            }

            UIEventTrigger uiTrigger = gameObject.GetComponent<UIEventTrigger>();
            if( null == uiTrigger )
            {
                uiTrigger = gameObject.AddComponent<UIEventTrigger>();
            }

            uiTrigger.onPress.Add( new EventDelegate( this.OnTooltip ) );
            uiTrigger.onRelease.Add( new EventDelegate( this.OffTooltip ) );

            BoxCollider collider = gameObject.GetComponent<BoxCollider>();
            if( null == collider )
            {
                collider = gameObject.AddComponent<BoxCollider>();
                // Only a newly added collider is sized; an existing one keeps its own size.
                collider.size = new Vector2( widget.width, widget.height );
            }
        }

        void OnTooltip()
        {
            // This reads UIEventTrigger.current rather than this, so the lines and the anchor come
            // from the component on the object that raised the event.
            TooltipComponent com = UIEventTrigger.current.GetComponent<TooltipComponent>();
            if( com.Texts.Count <= 0 )
            {
                // With no texts the tooltip is not begun, which leaves any previous content
                // unchanged.
                return;
            }

            Tooltip.BeginTooltip();

            foreach( var iter in com.Texts )
            {
                // Null or empty entries are skipped, so they add no blank lines.
                if( string.IsNullOrEmpty( iter ) ) continue;
                Tooltip.AddText( iter );
            }

            Tooltip.EndTooltip( null == com.Widget ? com.gameObject : com.Widget );
        }

        void OffTooltip()
        {
            Tooltip.Hide();
        }

    }

}

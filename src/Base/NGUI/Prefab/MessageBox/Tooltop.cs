/*
 * Builds and shows one tooltip at a time from static state. Init must run first: it instantiates
 * the tooltip under a root and creates a pool of label objects. Each display runs BeginTooltip,
 * then any number of AddText calls, then one EndTooltip; Hide or Final come afterwards. AddText
 * stacks pooled labels downward and lowers m_yPosition by each label's measured height. EndTooltip
 * stretches the middle sprite to that total, stacks the top, middle and bottom sprites, shows the
 * object and places it beside the anchor.
 */
using UnityEngine;

namespace Game.GUI
{
    public class Tooltip
    {
        /// <summary>
        /// Horizontal inset of each label inside the middle sprite; labels are also made TINT × 2
        /// narrower than the sprite.
        /// </summary>
        public const int TINT = 15;
        public const int INTERVAL = 30;

        static GameObject m_midPrefab = null;
        static GameObject m_root;

        static TORROVEL.PrefabPool m_midPool;

        static GameObject m_tooltipObject;
        /// <summary>
        /// Y offset for the next label; it is zero or negative, and its magnitude is the height of
        /// the text block.
        /// </summary>
        static float m_yPosition;
        static Font m_font;

        public static void Init( GameObject root, string prefabName, string midPrefabName )
        {
            m_root = root;
            var prefab = Resources.Load( prefabName ) as GameObject;

            m_tooltipObject = GameObject.Instantiate( prefab ) as GameObject;
            m_tooltipObject.transform.parent = m_root.transform;
            m_tooltipObject.transform.localScale = Vector3.one;

            m_midPrefab = Resources.Load( midPrefabName ) as GameObject;
            // Each new pooled label goes through createTooltipTextDelegate, which sizes it and
            // parents it under the middle sprite.
            m_midPool = new TORROVEL.PrefabPool( m_midPrefab, createTooltipTextDelegate, null, null, true );

            m_tooltipObject.SetActive( false );
            var text = m_midPrefab.GetComponent<UILabel>();
            m_font = text.trueTypeFont;
        }

        public static void Final()
        {
            m_midPool.Release();
            m_midPrefab = null;
            m_root = null;

            GameObject.Destroy( m_tooltipObject );
        }

        public static void Hide()
        {
            m_tooltipObject.SetActive( false );
        }

        public static void BeginTooltip()
        {
            TooltipPrefab tooltip = m_tooltipObject.GetComponent<TooltipPrefab>();

            m_yPosition = 0f;

            Transform tr = tooltip.EXT_MidSprite.transform;
            
            for( int i = 0 , count = tr.childCount; i < count ; ++i ) 
            {
                Transform child = tr.GetChild(i);              
                // Every child of the middle sprite goes back to the pool, which recycles the
                // labels of the previous tooltip.
                m_midPool.Return( child.gameObject );
            }
        }

        public static void AddText( string text )
        {
            GameObject obj = m_midPool.Request();
            UILabel label = obj.GetComponent<UILabel>();

            // NGUIText's static settings are loaded from this label so that CalculatePrintedSize
            // measures the text as the label would wrap it at its width.
            NGUIText.dynamicFont = label.trueTypeFont;
            NGUIText.rectWidth = label.width;
            NGUIText.regionWidth = label.width;
            NGUIText.rectHeight = label.fontSize;
            NGUIText.regionHeight = label.fontSize;
            NGUIText.fontSize = label.fontSize;
            NGUIText.fontScale = 1f;
            NGUIText.finalSize = label.fontSize;
            NGUIText.finalLineHeight = label.fontSize;

            Vector2 labelSize = NGUIText.CalculatePrintedSize( text );

            label.text = text;
            label.transform.localPosition = new Vector2( TINT, m_yPosition );
            label.transform.localScale = Vector3.one;

            NGUIText.rectHeight = 1000000;
            NGUIText.regionHeight = 1000000;

            // Example: starting at 0, labels measured 20 and 40 high are placed at y 0 and −20,
            // which leaves m_yPosition at −60.
            m_yPosition -= ( labelSize.y );
        }
        public static void EndTooltip(GameObject uiObject)
        {
            UIWidget widget = uiObject.GetComponent<UIWidget>();
            if(null == widget)
            {
                return;
            }

            // The widget's world position is passed on, and reposition converts it to screen
            // coordinates.
            EndTooltip(widget.transform.position, new Vector2(widget.width, widget.height));
        }

        public static void EndTooltip( Vector2 position, Vector2 size )
        {
            TooltipPrefab tooltip = m_tooltipObject.GetComponent<TooltipPrefab>();

            float height = 0f;

            tooltip.EXT_TopSprite.transform.localPosition = Vector2.zero;
            height -= tooltip.EXT_TopSprite.height;

            tooltip.EXT_MidSprite.transform.localPosition = new Vector2( 0, height );
            // The middle sprite's height equals the total text height, so for m_yPosition −60 it
            // is 60 and the bottom sprite sits at −(top height + 60).
            tooltip.EXT_MidSprite.height = Mathf.Abs( (int)m_yPosition );
            height -= tooltip.EXT_MidSprite.height;

            tooltip.EXT_BottomSprite.transform.localPosition = new Vector2( 0, height );

            m_tooltipObject.SetActive( true );

            reposition( position, size );
        }

        static void createTooltipTextDelegate( GameObject obj )
        {
            TooltipPrefab tooltip = m_tooltipObject.GetComponent<TooltipPrefab>();
            
            UILabel label = obj.GetComponent<UILabel>();
            // Example: a middle sprite 200 wide gives labels 200 − 30 = 170 wide.
            label.width = tooltip.EXT_MidSprite.width - TINT * 2;

            label.transform.parent = tooltip.EXT_MidSprite.transform;
            label.transform.localScale = Vector3.one;
        }

        static void reposition( Vector2 worldPosition, Vector2 size )
        {
            Vector2 screenRatio = FixedSize.GetScreenRatio();
            TooltipPrefab tooltip = m_tooltipObject.GetComponent<TooltipPrefab>();

            // The anchor is converted to screen pixels, scaled by FixedSize's ratio and shifted by
            // half the fixed size, which gives coordinates centred on the screen.
            Vector2 position = UICamera.currentCamera.WorldToScreenPoint( worldPosition );
            position.x = position.x * screenRatio.x - FixedSize.HalfWidth;
            position.y = position.y * screenRatio.y - FixedSize.HalfHeight;

            Vector2 local = Vector2.zero;
            Vector2 uiSize = size * 0.5f;

            // On the right half the tooltip goes to the left of the anchor, offset by the middle
            // sprite's width; otherwise it starts at the anchor's right edge.
            if( position.x > 0f )
            {
                local.x = position.x - uiSize.x - tooltip.EXT_MidSprite.width;
            }
            else
            {
                local.x = position.x + uiSize.x;
            }

            // Below centre, the tooltip's top is raised above the anchor's top by the text height;
            // above centre, it hangs from the anchor's bottom edge.
            if( position.y < 0f )
            {
                local.y = position.y + uiSize.y + Mathf.Abs( m_yPosition );
            }
            else
            {
                local.y = position.y - uiSize.y;
            }

            m_tooltipObject.transform.localPosition = local;
        }

    }
}

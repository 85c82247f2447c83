/*
 * Turns EXT_Target on or off depending on how far this object's bounds, measured relative to the
 * enclosing scroll view's panel, lie from the panel's clip area along the scroll axis. Start finds
 * the parent UIScrollView and caches its panel and the bounds. Update re-measures while the bounds
 * are still zero-sized and ignores unrestricted or custom movement. Otherwise it asks the panel
 * for the offset that would move the bounds inside, and shows the target when that offset is
 * within the bounds size plus one.
 */
using UnityEngine;

internal class ScrollViewClipping : MonoBehaviour
{
    public GameObject EXT_Target;

    private UIScrollView m_scrollView;
    private UIPanel m_dragPannel;
    private Bounds m_bounds;
    private Bounds m_Zero;
    
    void Awake()
    {
    }

	void Start()
	{
        m_Zero = new Bounds(Vector3.zero, Vector3.zero);
        m_scrollView = NGUITools.FindInParents<UIScrollView>(this.gameObject);
        if (m_scrollView != null)
        {
            m_dragPannel = m_scrollView.panel;
            m_bounds = NGUIMath.CalculateRelativeWidgetBounds(m_dragPannel.transform, this.transform);
        }
        else
        {
            Debug.LogError("can't found draggablePanel");
        }
    }

    void Update()
    {
        // The panel is null when Start found no scroll view, and in that case nothing is ever
        // toggled.
        if(null == EXT_Target || null == m_dragPannel)
        {
            return;
        }

        if(IsReCalurateBounds())
        {
            m_bounds = NGUIMath.CalculateRelativeWidgetBounds(m_dragPannel.transform, this.transform);
        }

        var movement = m_scrollView.movement;
        if(movement == UIScrollView.Movement.Unrestricted || movement == UIScrollView.Movement.Custom)
        {
            return;
        }

        var offset = m_dragPannel.CalculateConstrainOffset(m_bounds.min, m_bounds.max);
        if(IsClippingBounds(offset))
        {
            if(!EXT_Target.activeSelf)
            {
                EXT_Target.SetActive(true);
            }
        }
        else
        {
            if(EXT_Target.activeSelf)
            {
                EXT_Target.SetActive(false);
            }
        }        
    }

    bool IsReCalurateBounds()
    {
        // Zero-sized bounds count as not yet measured, so Update keeps recalculating until a
        // non-zero result appears.
        if(m_bounds == m_Zero)
        {
            return true;
        }
        return false;
    }

    bool IsClippingBounds(Vector3 offset)
    {
        var mov = m_scrollView.movement;
        float bounds = m_bounds.size.x;
        float value = offset.x;

        // Horizontal movement uses x; only Vertical switches to y, because Unrestricted and Custom
        // never reach this method.
        if(mov == UIScrollView.Movement.Vertical)
        {
            bounds = m_bounds.size.y;
            value = offset.y;
        }

        // Example: with a bounds width of 100, an offset.x of −101.4 rounds to 101, which is at
        // most 101, so the result is true; an offset of −102 gives false.
        if(Mathf.Round(Mathf.Abs(value)) <= Mathf.Round(bounds) + 1)
        {
            return true;
        }
        return false;
    }
}

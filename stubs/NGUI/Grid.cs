// Stand-in for NGUI (grid, scroll view, center-on-child, text list): layout as plain positions, scrolling as plain offsets; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

    public delegate void OnReposition();

    public Arrangement arrangement { get; set; } = Arrangement.Horizontal;
    public Sorting sorting { get; set; } = Sorting.None;
    public int maxPerLine { get; set; }
    public float cellWidth { get; set; } = 200f;
    public float cellHeight { get; set; } = 200f;
    public bool hideInactive { get; set; }
    public Comparison<Transform> onCustomSort { get; set; }
    public OnReposition onReposition { get; set; }
    public bool repositionNow { get; set; }

    protected virtual void Start() { Reposition(); }

    protected virtual void Update()
    {
        if (!repositionNow) return;
        Reposition();
    }

    // The children the grid lays out, in the order its sorting says.
    public List<Transform> GetChildList()
    {
        var list = new List<Transform>();
        foreach (Transform t in transform)
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        switch (sorting)
        {
            case Sorting.Alphabetic: list = list.OrderBy(t => t.name, StringComparer.Ordinal).ToList(); break;
            case Sorting.Horizontal: list = list.OrderBy(t => t.localPosition.x).ToList(); break;
            case Sorting.Vertical: list = list.OrderByDescending(t => t.localPosition.y).ToList(); break;
            case Sorting.Custom: if (onCustomSort != null) list = StableSort(list, onCustomSort); break;
        }
        return list;
    }
    static List<Transform> StableSort(List<Transform> list, Comparison<Transform> compare)
    {
        var indexed = list.Select((t, i) => (t, i)).ToList();
        indexed.Sort((a, b) => { int c = compare(a.t, b.t); return c != 0 ? c : a.i.CompareTo(b.i); });
        return indexed.Select(x => x.t).ToList();
    }

    public Transform GetChild(int index)
    {
        List<Transform> list = GetChildList();
        return index < list.Count ? list[index] : null;
    }

    public void Reposition()
    {
        repositionNow = false;
        ResetPosition(GetChildList());
        onReposition?.Invoke();
    }

    // Cells run along the arrangement's axis, wrapping after maxPerLine; the first cell sits at the grid's origin.
    protected virtual void ResetPosition(List<Transform> list)
    {
        int x = 0, y = 0;
        foreach (Transform t in list)
        {
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

    public delegate float GetContentsSize(float contentsSize);
    public delegate float GetViewPosition(float contentsSize, bool isMin);

    UIPanel _panel;

    public Movement movement { get; set; } = Movement.Horizontal;
    public UIProgressBar horizontalScrollBar { get; set; }
    public UIProgressBar verticalScrollBar { get; set; }
    public Vector3 currentMomentum { get; set; }
    public GetContentsSize GetContentsSizeFunc { get; set; }
    public GetViewPosition GetViewPositionFunc { get; set; }

    public UIPanel panel
    {
        get
        {
            if (_panel == null) _panel = GetComponent<UIPanel>() ?? gameObject.AddComponent<UIPanel>();
            return _panel;
        }
    }

    public bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; } }
    public bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted; } }

    // The content's widgets, in the scroll view's own space.
    public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

    internal override void OnCopied() { base.OnCopied(); _panel = null; }

    // Moves the content by an offset; the clip area moves the other way, so the content shows shifted.
    public void MoveRelative(Vector3 relative) { Move(relative, true); }

    void Move(Vector3 relative, bool updateScrollbars)
    {
        transform.localPosition += relative;
        Vector2 co = panel.clipOffset;
        panel.clipOffset = new Vector2(co.x - relative.x, co.y - relative.y);
        if (updateScrollbars) UpdateScrollbars();
    }

    // Scrolls so that (x, y) of the way through the content shows: (0, 0) is the top-left end, (1, 1) the bottom-right.
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        Bounds b = bounds;
        if (b.size.x == 0f && b.size.y == 0f) return;
        Vector4 clip = panel.finalClipRegion;
        float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
        float cx = clip.x, cy = clip.y;
        if (canMoveHorizontally) cx = Mathf.Lerp(b.min.x + hx, b.max.x - hx, x);
        if (canMoveVertically) cy = Mathf.Lerp(b.max.y - hy, b.min.y + hy, y);
        Move(new Vector3(clip.x - cx, clip.y - cy, 0f), updateScrollbars);
    }

    // The scroll bars show how far through the content the clip area is.
    public void UpdateScrollbars()
    {
        if (horizontalScrollBar == null && verticalScrollBar == null) return;
        Bounds b = bounds;
        Vector4 clip = panel.finalClipRegion;
        float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
        if (horizontalScrollBar != null) horizontalScrollBar.value = ScrollAmount(b.min.x, b.max.x, clip.x - hx, clip.x + hx);
        if (verticalScrollBar != null) verticalScrollBar.value = ScrollAmount(-b.max.y, -b.min.y, -(clip.y + hy), -(clip.y - hy));
    }

    // The part of the way from the content's start to its end that the view has scrolled; an endless list
    // (GetContentsSizeFunc, GetViewPositionFunc) tells the whole size and how much of it lies before its first item.
    float ScrollAmount(float contentMin, float contentMax, float viewMin, float viewMax)
    {
        float size = contentMax - contentMin, before = viewMin - contentMin;
        if (GetContentsSizeFunc != null) size = GetContentsSizeFunc(size);
        if (GetViewPositionFunc != null) before += GetViewPositionFunc(size, true);
        float range = size - (viewMax - viewMin);
        return range > 0f ? Mathf.Clamp01(before / range) : 0f;
    }

    public void ResetPosition()
    {
        if (!gameObject.activeInHierarchy) return;
        SetDragAmount(0f, 0f, true);
    }

    // Scrolls to where the scroll bars say.
    public void UpdatePosition()
    {
        if (horizontalScrollBar == null && verticalScrollBar == null) return;
        SetDragAmount(horizontalScrollBar != null ? horizontalScrollBar.value : 0f, verticalScrollBar != null ? verticalScrollBar.value : 0f, false);
    }

    // No drag or spring runs here: stopping one leaves nothing moving.
    public void DisableSpring() { currentMomentum = Vector3.zero; }
}

// Lets a widget drag its scroll view; a disabled one no longer does.
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

public class UICenterOnChild : MonoBehaviour
{
    public GameObject centeredObject { get; private set; }

    // Scrolls the enclosing scroll view so that the target sits at the middle of its clip area.
    public void CenterOn(Transform target)
    {
        if (target == null) return;
        UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (sv == null) return;
        UIPanel panel = sv.panel;
        Vector4 clip = panel.finalClipRegion;
        Vector3 p = panel.transform.InverseTransformPoint(target.position);
        Vector3 offset = new Vector3(sv.canMoveHorizontally ? p.x - clip.x : 0f, sv.canMoveVertically ? p.y - clip.y : 0f, 0f);
        sv.MoveRelative(-offset);
        centeredObject = target.gameObject;
    }
}

public class UITextList : MonoBehaviour
{
    public UILabel textLabel;
    public UIProgressBar scrollBar;

    List<string> paragraphs = new List<string>();

    public int paragraphHistory { get; set; } = 100;

    internal override void OnCopied() { base.OnCopied(); paragraphs = new List<string>(paragraphs); }

    public void Add(string text)
    {
        AddNoRebuild(text);
        Rebuild();
    }

    // Adds a paragraph without refreshing the label (a later Add or Rebuild shows it).
    public void AddNoRebuild(string text)
    {
        paragraphs.Add(text ?? "");
        while (paragraphs.Count > paragraphHistory) paragraphs.RemoveAt(0);
    }

    public void Clear()
    {
        paragraphs.Clear();
        Rebuild();
    }

    public void Rebuild()
    {
        if (textLabel == null) textLabel = GetComponentInChildren<UILabel>();
        if (textLabel != null) textLabel.text = string.Join("\n", paragraphs);
    }
}

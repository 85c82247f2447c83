// Stand-in for NGUI (widgets, panels, root): sprites, textures and labels that hold their state; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    Color _color = Color.white;
    int _width = 100, _height = 100;

    public Color color { get { return _color; } set { _color = value; } }
    public float alpha { get { return _color.a; } set { Color c = _color; c.a = value; _color = c; } }
    public int depth { get; set; }
    public Pivot pivot { get; set; } = Pivot.Center;
    public virtual int width { get { return _width; } set { _width = Mathf.Max(value, 2); } }
    public virtual int height { get { return _height; } set { _height = Mathf.Max(value, 2); } }
    public virtual Texture mainTexture { get; set; }
    public virtual Material material { get; set; }
    public UIRoot root { get { return NGUITools.FindInParents<UIRoot>(gameObject); } }

    public Vector2 pivotOffset
    {
        get
        {
            int p = (int)pivot;
            return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
        }
    }

    // Corners in the widget's own space: bottom-left, top-left, top-right, bottom-right.
    public Vector3[] localCorners
    {
        get
        {
            Vector2 po = pivotOffset;
            float x0 = -po.x * width, y0 = -po.y * height, x1 = x0 + width, y1 = y0 + height;
            return new[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
        }
    }
    public Vector3[] worldCorners
    {
        get
        {
            Vector3[] c = localCorners;
            for (int i = 0; i < 4; i++) c[i] = transform.TransformPoint(c[i]);
            return c;
        }
    }

    public void SetDimensions(int w, int h) { width = w; height = h; }

    // Places the widget so that its bottom-left corner is at (x, y) in its parent's space and it spans w by h.
    public void SetRect(float x, float y, float w, float h)
    {
        Vector2 po = pivotOffset;
        width = Mathf.RoundToInt(w);
        height = Mathf.RoundToInt(h);
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(x + po.x * w), Mathf.Round(y + po.y * h), p.z);
    }

    public virtual void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
        Vector3 s = transform.localScale;
        transform.localScale = new Vector3(Mathf.Sign(s.x), Mathf.Sign(s.y), 1f);
    }
}

public class UIBasicSprite : UIWidget
{
    /// <summary>
    /// Stored as given here, whereas NGUI clamps fillAmount to the 0 to 1 range.
    /// </summary>
    public float fillAmount { get; set; } = 1f;
}

/// <summary>
/// There is no MakePixelPerfect override here, so the widget keeps its size. NGUI's sprite resizes
/// itself to its atlas sprite's dimensions.
/// </summary>
public class UISprite : UIBasicSprite
{
    public UIAtlas atlas { get; set; }
    public string spriteName { get; set; }
}

public class UI2DSprite : UIBasicSprite
{
    Sprite _sprite;

    public Sprite sprite2D { get { return _sprite; } set { _sprite = value; } }
    public override Texture mainTexture { get { return _sprite != null ? _sprite.texture : base.mainTexture; } set { base.mainTexture = value; } }

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (_sprite == null) return;
        Rect r = _sprite.rect;
        int w = Mathf.RoundToInt(r.width), h = Mathf.RoundToInt(r.height);
        if (w > 0 && h > 0) SetDimensions(w, h);
    }
}

public class UITexture : UIBasicSprite
{
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        Texture t = mainTexture ?? material?.mainTexture;
        if (t != null && t.width > 0 && t.height > 0) SetDimensions(t.width, t.height);
    }
}

public class UILabel : UIWidget
{
    string _text = "";

    public string text { get { return _text; } set { _text = value ?? ""; } }
    public int fontSize { get; set; } = 16;
    public Font trueTypeFont { get; set; }
    public NGUIText.Alignment alignment { get; set; } = NGUIText.Alignment.Automatic;
}

/// <summary>
/// Empty here, unlike NGUI, where an atlas holds the material and the list of sprites a UISprite
/// draws from.
/// </summary>
public class UIAtlas : MonoBehaviour
{
}

public class UIPanel : MonoBehaviour
{
    /// <summary>
    /// Only stored here, and no widget reads it. In NGUI, a panel's alpha multiplies into the alpha
    /// of every widget it draws.
    /// </summary>
    public float alpha { get; set; } = 1f;
    public int depth { get; set; }
    public Vector2 clipOffset { get; set; }
    public Vector4 baseClipRegion { get; set; } = new Vector4(0f, 0f, Screen.width, Screen.height);
    public float width { get { return baseClipRegion.z; } }
    public float height { get { return baseClipRegion.w; } }

    // The clip area in the panel's space: its region moved by the clip offset.
    public Vector4 finalClipRegion { get { Vector4 r = baseClipRegion; return new Vector4(r.x + clipOffset.x, r.y + clipOffset.y, r.z, r.w); } }

    // How far content spanning min..max must move to sit inside the clip area (no move on an axis where it is larger).
    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        Vector4 r = finalClipRegion;
        float cx = r.x - r.z * 0.5f, cy = r.y - r.w * 0.5f;
        Vector2 clipMin = new Vector2(cx, cy), clipMax = new Vector2(cx + r.z, cy + r.w);
        return new Vector3(ConstrainAxis(min.x, max.x, clipMin.x, clipMax.x), ConstrainAxis(min.y, max.y, clipMin.y, clipMax.y), 0f);
    }
    static float ConstrainAxis(float min, float max, float clipMin, float clipMax)
    {
        float size = max - min, clip = clipMax - clipMin;
        if (size > clip)
        {
            if (min > clipMin) return clipMin - min;
            if (max < clipMax) return clipMax - max;
            return 0f;
        }
        if (min < clipMin) return clipMin - min;
        if (max > clipMax) return clipMax - max;
        return 0f;
    }
}

public class UIRoot : MonoBehaviour
{
    public enum Scaling { Flexible, Constrained, ConstrainedOnMobiles }

    public Scaling scalingStyle { get; set; } = Scaling.Flexible;
    public int manualWidth { get; set; } = 1280;
    public int manualHeight { get; set; } = 720;
    public int minimumHeight { get; set; } = 320;
    public int maximumHeight { get; set; } = 1536;
    public bool fitWidth { get; set; }
    public bool fitHeight { get; set; } = true;

    public Scaling activeScaling
    {
        get
        {
            if (scalingStyle == Scaling.ConstrainedOnMobiles) return Application.isMobilePlatform ? Scaling.Constrained : Scaling.Flexible;
            return scalingStyle;
        }
    }

    // The virtual screen height the UI is laid out for.
    public int activeHeight
    {
        get
        {
            if (activeScaling == Scaling.Flexible) return Mathf.Clamp(Screen.height, minimumHeight, maximumHeight);
            float screenAspect = (float)Screen.width / Mathf.Max(1, Screen.height), aspect = (float)manualWidth / Mathf.Max(1, manualHeight);
            if (fitWidth && fitHeight) return screenAspect < aspect ? Mathf.RoundToInt(manualWidth / screenAspect) : manualHeight;
            if (fitWidth) return Mathf.RoundToInt(manualWidth / screenAspect);
            return manualHeight;
        }
    }
}

public class UIDrawCall : MonoBehaviour
{
    // Nothing is drawn, so no draw calls are ever kept to release.
    public static void ReleaseInactive() { }
}

// Stand-in for NGUI (NGUITools, NGUIMath, NGUIText, UICamera): the helpers and the event camera the game calls.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        return go == null ? null : FindInParents<T>(go.transform);
    }
    public static T FindInParents<T>(Transform trans) where T : Component
    {
        for (Transform t = trans; t != null; t = t.parent)
        {
            T c = t.GetComponent<T>();
            if (c != null) return c;
        }
        return null;
    }

    // The camera that draws the given layer: an event camera first, then the main camera, then any camera.
    public static Camera FindCameraForLayer(int layer)
    {
        int mask = 1 << layer;
        foreach (UICamera uc in UICamera.list)
        {
            Camera cam = uc.cachedCamera;
            if (cam != null && (cam.cullingMask & mask) != 0) return cam;
        }
        Camera main = Camera.main;
        if (main != null && (main.cullingMask & mask) != 0) return main;
        foreach (Camera cam in Camera.allCameras)
            if ((cam.cullingMask & mask) != 0) return cam;
        return null;
    }

    // A copy of an event list for a copied component, so the copy and the original don't share one list.
    internal static List<EventDelegate> CopyList(List<EventDelegate> list)
    {
        var copy = new List<EventDelegate>();
        if (list != null) foreach (EventDelegate d in list) copy.Add((EventDelegate)d.MemberwiseCopy());
        return copy;
    }
}

public static class NGUIMath
{
    // The box around the widgets under content, in relativeTo's space.
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
    {
        if (content == null || relativeTo == null) return new Bounds(Vector3.zero, Vector3.zero);
        bool any = false;
        Vector3 min = Vector3.zero, max = Vector3.zero;
        foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
        {
            if (!w.enabled) continue;
            foreach (Vector3 corner in w.worldCorners)
            {
                Vector3 v = relativeTo.InverseTransformPoint(corner);
                if (!any) { min = max = v; any = true; }
                else { min = Vector3.Min(min, v); max = Vector3.Max(max, v); }
            }
        }
        if (!any) return new Bounds(Vector3.zero, Vector3.zero);
        return new Bounds((min + max) * 0.5f, max - min);
    }
}

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }

    public static Font dynamicFont { get; set; }
    public static int fontSize { get; set; } = 16;
    public static float fontScale { get; set; } = 1f;
    public static int finalSize { get; set; }
    public static float finalLineHeight { get; set; }
    public static int rectWidth { get; set; } = 1000000;
    public static int rectHeight { get; set; } = 1000000;
    public static int regionWidth { get; set; } = 1000000;
    public static int regionHeight { get; set; } = 1000000;

    // Each glyph is a square em wide for wide (CJK, Hangul) characters and half an em otherwise;
    // lines break at newlines and wherever the next glyph would pass regionWidth.
    public static Vector2 CalculatePrintedSize(string text)
    {
        if (string.IsNullOrEmpty(text)) return Vector2.zero;
        float em = (finalSize > 0 ? finalSize : fontSize) * fontScale;
        float lineHeight = finalLineHeight > 0f ? finalLineHeight : em;
        float x = 0f, widest = 0f;
        int lines = 1;
        foreach (char c in text)
        {
            if (c == '\n') { widest = Mathf.Max(widest, x); x = 0f; lines++; continue; }
            float advance = c >= 0x1100 ? em : em * 0.5f;
            if (x > 0f && x + advance > regionWidth) { widest = Mathf.Max(widest, x); x = 0f; lines++; }
            x += advance;
        }
        widest = Mathf.Max(widest, x);
        return new Vector2(widest, lines * lineHeight);
    }
}

public class UICamera : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public static readonly List<UICamera> list = new List<UICamera>();
    public static GameObject hoveredObject { get; set; }
    public static Camera currentCamera { get; set; }
    public static VoidDelegate onClick { get; set; }

    Camera _camera;

    public int eventReceiverMask { get; set; } = -1;
    public Camera cachedCamera
    {
        get
        {
            if (_camera == null) _camera = GetComponent<Camera>() ?? gameObject.AddComponent<Camera>();
            return _camera;
        }
    }

    internal override void OnCopied() { base.OnCopied(); _camera = null; }

    void Awake()
    {
        if (!list.Contains(this)) list.Add(this);
        if (currentCamera == null) currentCamera = cachedCamera;
    }
    void OnDestroy()
    {
        list.Remove(this);
        if (currentCamera == _camera) currentCamera = list.Count > 0 ? list[0].cachedCamera : null;
    }

    // What a touch does to an object: the generic delegate hears it, then the object gets the message.
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !go.activeInHierarchy) return;
        hoveredObject = go;
        if (funcName == "OnClick" && onClick != null) onClick(go);
        go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}

// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUIStyle, GUISkin, GUIContent) and Gizmos. Nothing is drawn:
// each OnGUI pass records what it draws (GUI.DrawnLabels: every text, GUI.DrawnButtons: the buttons' labels), and the
// start presses a button by its label with GUI.Press(label): in the next OnGUI pass the first enabled GUI.Button with
// that label returns true, once.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum TextClipping { Overflow, Clip }

    public class GUIContent
    {
        public string text { get; set; } = "";
        public Texture image { get; set; }
        public string tooltip { get; set; } = "";
        public GUIContent() { }
        public GUIContent(string text) { this.text = text ?? ""; }
        public GUIContent(Texture image) { this.image = image; }
        public GUIContent(string text, Texture image) { this.text = text ?? ""; this.image = image; }
        public GUIContent(string text, string tooltip) { this.text = text ?? ""; this.tooltip = tooltip ?? ""; }
        public GUIContent(GUIContent src) { text = src.text; image = src.image; tooltip = src.tooltip; }
        /// <summary>
        /// Each read builds a new content, unlike Unity, where GUIContent.none is one shared
        /// instance.
        /// </summary>
        public static GUIContent none { get { return new GUIContent(""); } }
        public override string ToString() { return text; }
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
        public Texture2D background { get; set; }
    }

    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int horizontal { get { return left + right; } }
        public int vertical { get { return top + bottom; } }
    }

    public class GUIStyle
    {
        public GUIStyle() { }
        /// <summary>
        /// Copies only some settings: hover, active and margin keep their fresh defaults, whereas
        /// Unity's copy constructor copies the whole style.
        /// </summary>
        public GUIStyle(GUIStyle other)
        {
            if (other == null) return;
            name = other.name; alignment = other.alignment; fontSize = other.fontSize; fontStyle = other.fontStyle; font = other.font;
            wordWrap = other.wordWrap; richText = other.richText; clipping = other.clipping; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight;
            normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
            padding = new RectOffset(other.padding.left, other.padding.right, other.padding.top, other.padding.bottom);
        }
        public string name { get; set; } = "";
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public Font font { get; set; }
        public bool wordWrap { get; set; }
        public bool richText { get; set; } = true;
        public TextClipping clipping { get; set; }
        public float fixedWidth { get; set; }
        public float fixedHeight { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public GUIStyleState hover { get; set; } = new GUIStyleState();
        public GUIStyleState active { get; set; } = new GUIStyleState();
        public RectOffset padding { get; set; } = new RectOffset();
        public RectOffset margin { get; set; } = new RectOffset();
        /// <summary>
        /// A new style on each read, unlike Unity, where GUIStyle.none is one shared instance.
        /// </summary>
        public static GUIStyle none { get { return new GUIStyle(); } }
    }

    public class GUISkin : ScriptableObject
    {
        public Font font { get; set; }
        public GUIStyle box { get; set; } = new GUIStyle { name = "box", alignment = TextAnchor.UpperCenter };
        public GUIStyle label { get; set; } = new GUIStyle { name = "label", wordWrap = true };
        public GUIStyle button { get; set; } = new GUIStyle { name = "button", alignment = TextAnchor.MiddleCenter };
        public GUIStyle toggle { get; set; } = new GUIStyle { name = "toggle" };
        public GUIStyle textField { get; set; } = new GUIStyle { name = "textfield" };
        public GUIStyle textArea { get; set; } = new GUIStyle { name = "textarea", wordWrap = true };
        public GUIStyle window { get; set; } = new GUIStyle { name = "window", alignment = TextAnchor.UpperCenter };
        public GUIStyle horizontalScrollbar { get; set; } = new GUIStyle { name = "horizontalscrollbar" };
        public GUIStyle verticalScrollbar { get; set; } = new GUIStyle { name = "verticalscrollbar" };
        public GUIStyle scrollView { get; set; } = new GUIStyle { name = "scrollview" };
    }

    public static class GUI
    {
        static GUISkin _skin, defaultSkin;
        static readonly List<string> pressed = new List<string>();
        static List<string> labels = new List<string>(), buttons = new List<string>();
        static List<string> drawingLabels = new List<string>(), drawingButtons = new List<string>();
        static readonly Stack<(Rect position, Vector2 scroll)> scrollViews = new Stack<(Rect, Vector2)>();

        /// <summary>The skin in use; null puts back the default one.</summary>
        public static GUISkin skin
        {
            get { return _skin ?? (defaultSkin ?? (defaultSkin = ScriptableObject.CreateInstance<GUISkin>())); }
            set { _skin = value; }
        }
        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        public static bool changed { get; set; }
        public static int depth { get; set; }
        public static string tooltip { get; set; } = "";

        // ---- what the start uses ----
        /// <summary>Presses the button labelled so: in the next OnGUI pass, the first enabled GUI.Button with that label returns true, once.
        /// Returns whether the last pass drew a button with that label.</summary>
        public static bool Press(string label) { pressed.Add(label); return buttons.Contains(label); }
        /// <summary>Every text drawn in the last OnGUI pass (labels, boxes, buttons), in order.</summary>
        public static IReadOnlyList<string> DrawnLabels { get { return labels; } }
        /// <summary>The labels of the buttons drawn in the last OnGUI pass, in order.</summary>
        public static IReadOnlyList<string> DrawnButtons { get { return buttons; } }
        internal static void BeginPass() { drawingLabels = new List<string>(); drawingButtons = new List<string>(); scrollViews.Clear(); changed = false; }
        internal static void EndPass() { labels = drawingLabels; buttons = drawingButtons; pressed.Clear(); }
        static void Drawn(string text) { drawingLabels.Add(text ?? ""); }

        public static void Label(Rect position, string text) { Drawn(text); }
        public static void Label(Rect position, string text, GUIStyle style) { Drawn(text); }
        public static void Label(Rect position, GUIContent content) { Drawn(content?.text); }
        public static void Label(Rect position, GUIContent content, GUIStyle style) { Drawn(content?.text); }
        public static void Box(Rect position, string text) { Drawn(text); }
        public static void Box(Rect position, string text, GUIStyle style) { Drawn(text); }
        public static void Box(Rect position, GUIContent content) { Drawn(content?.text); }
        public static void Box(Rect position, GUIContent content, GUIStyle style) { Drawn(content?.text); }
        /// <summary>
        /// Draws nothing and, unlike labels and boxes, records nothing in DrawnLabels; Unity draws
        /// the texture.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image) { }

        public static bool Button(Rect position, string text) { return Button(text); }
        public static bool Button(Rect position, string text, GUIStyle style) { return Button(text); }
        public static bool Button(Rect position, GUIContent content) { return Button(content?.text); }
        public static bool Button(Rect position, GUIContent content, GUIStyle style) { return Button(content?.text); }
        static bool Button(string label)
        {
            label = label ?? "";
            Drawn(label);
            drawingButtons.Add(label);
            // Only an enabled button consumes a press. While GUI.enabled is false the press stays
            // for a later enabled button with the same label in this pass, and EndPass drops it if
            // none comes. In Unity a disabled button ignores input.
            if (!enabled || !pressed.Remove(label)) return false;
            changed = true;
            return true;
        }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return BeginScrollView(position, scrollPosition, viewRect, false, false); }
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
        {
            scrollPosition = new Vector2(Mathf.Clamp(scrollPosition.x, 0, Mathf.Max(0, viewRect.width - position.width)), Mathf.Clamp(scrollPosition.y, 0, Mathf.Max(0, viewRect.height - position.height)));
            scrollViews.Push((position, scrollPosition));
            return scrollPosition;
        }
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar) { return BeginScrollView(position, scrollPosition, viewRect, false, false); }
        public static void EndScrollView() { if (scrollViews.Count > 0) scrollViews.Pop(); }
        /// <summary>
        /// The flag is ignored here; in Unity, true lets the mouse wheel scroll the view.
        /// </summary>
        public static void EndScrollView(bool handleScrollWheel) { EndScrollView(); }

        public static float HorizontalScrollbar(Rect position, float value, float size, float leftValue, float rightValue) { return Scroll(value, size, leftValue, rightValue); }
        public static float VerticalScrollbar(Rect position, float value, float size, float topValue, float bottomValue) { return Scroll(value, size, topValue, bottomValue); }
        static float Scroll(float value, float size, float start, float end)
        {
            float lo = Mathf.Min(start, end), hi = Mathf.Max(start, end) - size;
            return hi < lo ? lo : Mathf.Clamp(value, lo, hi);
        }
    }

    /// <summary>Editor drawing aids: the scene view isn't drawn, so they only keep their colour.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}

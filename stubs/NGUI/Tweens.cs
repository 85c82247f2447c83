// Stand-in for NGUI (tweens, typewriter, sprite animation): values moved frame by frame by the engine's loop; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    /// <summary>
    /// Only four easing methods here. NGUI's tweener also has BounceIn and BounceOut, and an
    /// animationCurve that Sample runs the factor through; this stub lacks both.
    /// </summary>
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
    public enum Style { Once, Loop, PingPong }

    public static UITweener current;

    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float _factor, _direction = 1f, _startTime;
    bool _started;

    public Method method { get; set; } = Method.Linear;
    public Style style { get; set; } = Style.Once;
    public float delay { get; set; }
    public float duration { get; set; } = 1f;
    public bool ignoreTimeScale { get; set; } = true;

    public float tweenFactor { get { return _factor; } set { _factor = Mathf.Clamp01(value); } }
    public float amountPerDelta { get { return (duration > 0f ? 1f / duration : 1000f) * _direction; } }

    internal override void OnCopied() { base.OnCopied(); onFinished = NGUITools.CopyList(onFinished); _started = false; }

    protected virtual void Start() { Update(); }

    protected virtual void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float time = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
        if (!_started) { _started = true; _startTime = time + delay; delta = 0f; }
        if (time < _startTime) return;

        _factor += amountPerDelta * delta;
        if (style == Style.Loop)
        {
            if (_factor > 1f) _factor -= Mathf.Floor(_factor);
        }
        else if (style == Style.PingPong)
        {
            if (_factor > 1f) { _factor = 1f - (_factor - Mathf.Floor(_factor)); _direction = -_direction; }
            else if (_factor < 0f) { _factor = -_factor; _factor -= Mathf.Floor(_factor); _direction = -_direction; }
        }

        if (style == Style.Once && (duration == 0f || _factor > 1f || _factor < 0f))
        {
            _factor = Mathf.Clamp01(_factor);
            Sample(_factor, true);
            enabled = false;
            if (current != this)
            {
                UITweener before = current;
                current = this;
                try { EventDelegate.Execute(onFinished); }
                finally { current = before; }
            }
        }
        else Sample(_factor, false);
    }

    public void Sample(float factor, bool isFinished)
    {
        float f = Mathf.Clamp01(factor);
        switch (method)
        {
            case Method.EaseIn: f = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - f)); break;
            case Method.EaseOut: f = Mathf.Sin(0.5f * Mathf.PI * f); break;
            case Method.EaseInOut: f = f - Mathf.Sin(f * 2f * Mathf.PI) / (2f * Mathf.PI); break;
        }
        OnUpdate(f, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public void Play(bool forward)
    {
        _direction = forward ? 1f : -1f;
        if (!enabled) { enabled = true; _started = false; }
        Update();
    }
    public void PlayForward() { Play(true); }

    public void ResetToBeginning()
    {
        _started = false;
        _factor = _direction < 0f ? 1f : 0f;
        Sample(_factor, false);
    }

    public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }
    public void SetOnFinished(EventDelegate del) { EventDelegate.Set(onFinished, del); }
}

public class TweenAlpha : UITweener
{
    public float from { get; set; } = 1f;
    public float to { get; set; } = 1f;

    // The alpha of the widget or panel on the same object.
    public float value
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) return w.alpha;
            UIPanel p = GetComponent<UIPanel>();
            return p != null ? p.alpha : 1f;
        }
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) { w.alpha = value; return; }
            UIPanel p = GetComponent<UIPanel>();
            if (p != null) p.alpha = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }
}

public class TweenPosition : UITweener
{
    public Vector3 from { get; set; }
    public Vector3 to { get; set; }
    public bool worldSpace { get; set; }

    public Vector3 value
    {
        get { return worldSpace ? transform.position : transform.localPosition; }
        set { if (worldSpace) transform.position = value; else transform.localPosition = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }
}

// Reveals its label's text a character at a time, then runs onFinished.
public class TypewriterEffect : MonoBehaviour
{
    public static TypewriterEffect current;

    public List<EventDelegate> onFinished = new List<EventDelegate>();

    UILabel _label;
    string _fullText = "";
    int _offset;
    float _nextChar;
    bool _reset = true, _active;

    public int charsPerSecond { get; set; } = 20;
    /// <summary>
    /// Never read here, so the text appears without the per-character fade that NGUI's typewriter
    /// gives when this is above zero.
    /// </summary>
    public float fadeInTime { get; set; }
    public float delayOnPeriod { get; set; }
    public float delayOnNewLine { get; set; }
    /// <summary>
    /// Never read here. NGUI's typewriter moves this scroll view as the revealed text grows.
    /// </summary>
    public UIScrollView scrollView { get; set; }
    public bool isActive { get { return _active; } }

    internal override void OnCopied() { base.OnCopied(); onFinished = NGUITools.CopyList(onFinished); }

    void OnEnable() { _reset = true; _active = true; }

    public void ResetToBeginning()
    {
        _reset = true;
        _active = true;
        _nextChar = 0f;
        _offset = 0;
        Update();
    }

    // Shows the whole text at once.
    public void Finish()
    {
        if (!_active) return;
        _active = false;
        if (!_reset && _label != null) { _offset = _fullText.Length; _label.text = _fullText; }
        Notify();
    }

    void Update()
    {
        if (!_active) return;
        float now = Time.realtimeSinceStartup;
        if (_reset)
        {
            _reset = false;
            _offset = 0;
            _label = GetComponent<UILabel>();
            _fullText = _label != null ? _label.text : "";
            _nextChar = now;
        }
        while (_offset < _fullText.Length && _nextChar <= now)
        {
            char c = _fullText[_offset++];
            if (c == '[')
            {
                int end = _fullText.IndexOf(']', _offset);
                if (end >= 0) { _offset = end + 1; continue; }
            }
            float delay = 1f / Mathf.Max(1, charsPerSecond);
            if (c == '\n') delay += delayOnNewLine;
            else if ((c == '.' || c == '!' || c == '?') && (_offset == _fullText.Length || char.IsWhiteSpace(_fullText[_offset]))) delay += delayOnPeriod;
            _nextChar += delay;
        }
        if (_label != null) _label.text = _fullText.Substring(0, _offset);
        if (_offset >= _fullText.Length)
        {
            _active = false;
            Notify();
        }
    }

    void Notify()
    {
        current = this;
        try { EventDelegate.Execute(onFinished); }
        finally { current = null; }
    }
}

/// <summary>
/// Empty here, unlike NGUI, where this component steps a UISprite through numbered sprite names of
/// its atlas at a set frame rate.
/// </summary>
public class UISpriteAnimation : MonoBehaviour
{
}

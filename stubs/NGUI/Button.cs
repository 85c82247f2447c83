// Stand-in for NGUI (buttons, toggles, inputs, bars, popups, event triggers): controls that hold their state and run their EventDelegate lists.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    bool _interactable = true;
    Sprite _normalSprite2D;

    public GameObject tweenTarget { get; set; }
    public string normalSprite { get; set; }
    public string disabledSprite { get; set; }
    public Sprite disabledSprite2D { get; set; }
    public State state { get; private set; }

    public Sprite normalSprite2D
    {
        get { return _normalSprite2D; }
        set { _normalSprite2D = value; if (state == State.Normal) ApplyState(); }
    }

    // Clickable: the component is enabled and its collider (if it has one) is on.
    public bool isEnabled
    {
        // With no collider, this stub falls back to its own flag, which starts as true. NGUI
        // reports a button without a collider as disabled.
        get
        {
            if (!enabled) return false;
            Collider col = GetComponent<Collider>();
            if (col != null) return col.enabled;
            Collider2D col2 = GetComponent<Collider2D>();
            if (col2 != null) return col2.enabled;
            return _interactable;
        }
        set
        {
            Collider col = GetComponent<Collider>();
            Collider2D col2 = GetComponent<Collider2D>();
            if (col != null) col.enabled = value;
            else if (col2 != null) col2.enabled = value;
            else _interactable = value;
            state = isEnabled ? State.Normal : State.Disabled;
            ApplyState();
        }
    }

    internal override void OnCopied() { base.OnCopied(); onClick = NGUITools.CopyList(onClick); }

    void Awake()
    {
        if (tweenTarget == null) tweenTarget = gameObject;
        UISprite sprite = tweenTarget.GetComponent<UISprite>();
        if (sprite != null && normalSprite == null) normalSprite = sprite.spriteName;
        UI2DSprite sprite2D = tweenTarget.GetComponent<UI2DSprite>();
        if (sprite2D != null && _normalSprite2D == null) _normalSprite2D = sprite2D.sprite2D;
    }

    void OnEnable() { state = isEnabled ? State.Normal : State.Disabled; ApplyState(); }

    // The target's sprite follows the button's state.
    void ApplyState()
    {
        // Only the sprite is swapped. This stub never enters Hover or Pressed and tweens no
        // colors, unlike NGUI's button.
        if (tweenTarget == null) return;
        bool disabled = state == State.Disabled;
        UISprite sprite = tweenTarget.GetComponent<UISprite>();
        string name = disabled && !string.IsNullOrEmpty(disabledSprite) ? disabledSprite : normalSprite;
        if (sprite != null && !string.IsNullOrEmpty(name)) sprite.spriteName = name;
        UI2DSprite sprite2D = tweenTarget.GetComponent<UI2DSprite>();
        Sprite sp = disabled && disabledSprite2D != null ? disabledSprite2D : _normalSprite2D;
        if (sprite2D != null && sp != null) sprite2D.sprite2D = sp;
    }

    protected virtual void OnClick()
    {
        if (current != null || !isEnabled) return;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = null; }
    }
}

public class UIToggle : MonoBehaviour
{
    public static readonly List<UIToggle> list = new List<UIToggle>();
    public static UIToggle current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool _active, _started;

    public int group { get; set; }
    public bool startsActive { get; set; }
    public bool optionCanBeNone { get; set; }
    public UIWidget activeSprite { get; set; }

    public bool value
    {
        get { return _started ? _active : startsActive; }
        set
        {
            if (!_started) startsActive = value;
            else if (group == 0 || value || optionCanBeNone) Set(value);
        }
    }

    internal override void OnCopied() { base.OnCopied(); onChange = NGUITools.CopyList(onChange); _started = false; }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    void Start()
    {
        if (_started) return;
        _active = !startsActive;
        _started = true;
        Set(startsActive);
    }

    void OnClick()
    {
        if (enabled) value = !value;
    }

    public void Set(bool state)
    {
        if (!_started) { _active = state; startsActive = state; ShowState(); return; }
        if (_active == state) return;
        if (group != 0 && state)
            foreach (UIToggle t in list.ToArray())
                if (t != this && t != null && t.group == group) t.Set(false);
        _active = state;
        ShowState();
        if (current == null)
        {
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = null; }
        }
    }

    void ShowState()
    {
        // The checkmark's alpha changes at once, while NGUI fades it with a tween unless it is set
        // to be instant.
        if (activeSprite != null) activeSprite.alpha = _active ? 1f : 0f;
    }
}

/// <summary>
/// Only press, release and click lists exist here. NGUI's trigger also has hover, select and drag
/// events.
/// </summary>
public class UIEventTrigger : MonoBehaviour
{
    public static UIEventTrigger current;

    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onRelease = new List<EventDelegate>();
    public List<EventDelegate> onClick = new List<EventDelegate>();

    internal override void OnCopied()
    {
        base.OnCopied();
        onPress = NGUITools.CopyList(onPress);
        onRelease = NGUITools.CopyList(onRelease);
        onClick = NGUITools.CopyList(onClick);
    }

    void Run(List<EventDelegate> list)
    {
        if (current != null) return;
        current = this;
        try { EventDelegate.Execute(list); }
        finally { current = null; }
    }

    void OnPress(bool pressed) { Run(pressed ? onPress : onRelease); }
    void OnClick() { Run(onClick); }
}

public class UIInput : MonoBehaviour
{
    public static UIInput current;

    public UILabel label;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    string _value = "";
    bool _init;

    public string defaultText { get; set; } = "";
    public int characterLimit { get; set; }

    /// <summary>
    /// The value changes only when code sets it, because this stub takes no keyboard input.
    /// </summary>
    public string value
    {
        get { return _value; }
        set
        {
            Init();
            value = value ?? "";
            if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
            if (_value == value) return;
            _value = value;
            UpdateLabel();
            Run(onChange);
        }
    }
    public string text { get { return value; } set { this.value = value; } }

    internal override void OnCopied()
    {
        base.OnCopied();
        onSubmit = NGUITools.CopyList(onSubmit);
        onChange = NGUITools.CopyList(onChange);
    }

    void Awake() { Init(); }

    void Init()
    {
        if (_init) return;
        _init = true;
        if (label == null) label = GetComponentInChildren<UILabel>();
        if (label != null && string.IsNullOrEmpty(defaultText)) defaultText = label.text;
        UpdateLabel();
    }

    // The label shows the value, or the default text while the value is empty.
    void UpdateLabel()
    {
        if (label != null) label.text = string.IsNullOrEmpty(_value) ? defaultText : _value;
    }

    public void Submit() { Run(onSubmit); }

    void Run(List<EventDelegate> list)
    {
        if (current != null) return;
        current = this;
        try { EventDelegate.Execute(list); }
        finally { current = null; }
    }
}

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    float _value = 1f;

    public UIWidget foregroundWidget { get; set; }
    public int numberOfSteps { get; set; }

    public float value
    {
        get { return numberOfSteps > 1 ? Mathf.Round(_value * (numberOfSteps - 1)) / (numberOfSteps - 1) : _value; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (_value == v) return;
            float before = this.value;
            _value = v;
            ShowValue();
            if (before != this.value && current == null)
            {
                current = this;
                try { EventDelegate.Execute(onChange); }
                finally { current = null; }
            }
        }
    }

    internal override void OnCopied() { base.OnCopied(); onChange = NGUITools.CopyList(onChange); }

    protected virtual void ShowValue()
    {
        // Sets fillAmount on any UIBasicSprite foreground and leaves other foregrounds alone. NGUI
        // fills only Filled sprites and changes the draw region of the others.
        if (foregroundWidget is UIBasicSprite sprite) sprite.fillAmount = value;
    }
}

/// <summary>
/// Neither this class nor UIScrollBar adds anything, so their values change only from code. NGUI's
/// versions take dragging of a thumb or bar.
/// </summary>
public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UIProgressBar
{
}

/// <summary>
/// No list is ever shown, so the value changes only when code sets it.
/// </summary>
public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    string _value;

    public string value
    {
        get { return _value; }
        set
        {
            if (_value == value) return;
            _value = value;
            if (current != null) return;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = null; }
        }
    }

    internal override void OnCopied() { base.OnCopied(); items = new List<string>(items); onChange = NGUITools.CopyList(onChange); }

    public void AddItem(string text) { items.Add(text); }
    public void Clear() { items.Clear(); }
}

// Stand-in for the UniWebView plug-in (UniWebView, UniWebViewMessage, UniWebViewEdgeInsets, UniWebViewOrientation, UniWebViewHelper):
// no browser; the view keeps its url and state, Load fetches the page and reports OnLoadComplete, Show/Hide set its visibility.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum UniWebViewOrientation { Portrait, LandScape }

public class UniWebViewEdgeInsets
{
    public int top, left, bottom, right;
    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight) { top = aTop; left = aLeft; bottom = aBottom; right = aRight; }
    public override string ToString() { return "[EdgeInsets] top: " + top + ", left: " + left + ", bottom: " + bottom + ", right: " + right; }
}

/// <summary>A message from the page: a url "uniwebview://path?key=value&amp;...", split into its scheme, path and arguments.</summary>
public struct UniWebViewMessage
{
    public string rawMessage { get; private set; }
    public string scheme { get; private set; }
    public string path { get; private set; }
    public Dictionary<string, string> args { get; private set; }

    public UniWebViewMessage(string rawMessage) : this()
    {
        this.rawMessage = rawMessage;
        args = new Dictionary<string, string>();
        int colon = rawMessage.IndexOf("://", StringComparison.Ordinal);
        if (colon < 0) { path = rawMessage; return; }
        scheme = rawMessage.Substring(0, colon);
        string rest = rawMessage.Substring(colon + 3);
        int q = rest.IndexOf('?');
        path = Uri.UnescapeDataString(q < 0 ? rest : rest.Substring(0, q));
        if (q < 0) return;
        foreach (string pair in rest.Substring(q + 1).Split('&'))
        {
            if (pair.Length == 0) continue;
            int eq = pair.IndexOf('=');
            string key = Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq));
            args[key] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1));
        }
    }
}

public static class UniWebViewHelper
{
    public static int screenWidth { get { return Screen.width; } }
    public static int screenHeight { get { return Screen.height; } }
}

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate void LoadBeginDelegate(UniWebView webView, string loadingUrl);
    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate void EvalJavaScriptFinishedDelegate(UniWebView webView, string result);
    public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
    public delegate void ReceivedKeyCodeDelegate(UniWebView webView, int keyCode);
    public delegate UniWebViewEdgeInsets InsetsForScreenOreitationDelegate(UniWebView webView, UniWebViewOrientation orientation);

    public event LoadCompleteDelegate OnLoadComplete;
    public event LoadBeginDelegate OnLoadBegin;
    public event ReceivedMessageDelegate OnReceivedMessage;
    /// <summary>
    /// This stub never raises this event, since it runs no JavaScript; the plug-in raises it after
    /// evaluating script in the page.
    /// </summary>
    public event EvalJavaScriptFinishedDelegate OnEvalJavaScriptFinished;
    public event WebViewShouldCloseDelegate OnWebViewShouldClose;
    public event ReceivedKeyCodeDelegate OnReceivedKeyCode;
    public event InsetsForScreenOreitationDelegate InsetsForScreenOreitation;

    public string url;
    public bool loadOnStart;
    public bool autoShowWhenLoadComplete;
    public bool backButtonEnable = true;
    public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);

    readonly List<string> history = new List<string>();
    int historyIndex = -1;
    Coroutine loading;

    public bool isVisible { get; private set; }
    public bool toolBarShown { get; private set; }
    public bool isLoading { get { return loading != null; } }
    /// <summary>The text of the page last loaded.</summary>
    public string content { get; private set; }
    public string currentUrl { get { return historyIndex >= 0 ? history[historyIndex] : url; } }
    public bool CanGoBack() { return historyIndex > 0; }
    public bool CanGoForward() { return historyIndex < history.Count - 1; }

    void Start() { if (loadOnStart) Load(); }

    public void Load() { Load(url); }

    /// <summary>Requests the page; OnLoadComplete reports whether it came, once it has.</summary>
    public void Load(string aUrl)
    {
        if (string.IsNullOrEmpty(aUrl)) { OnLoadComplete?.Invoke(this, false, "The url is empty."); return; }
        url = aUrl;
        history.RemoveRange(historyIndex + 1, history.Count - historyIndex - 1);
        history.Add(aUrl);
        historyIndex = history.Count - 1;
        Fetch(aUrl);
    }

    void Fetch(string aUrl)
    {
        if (loading != null) StopCoroutine(loading);
        OnLoadBegin?.Invoke(this, aUrl);
        loading = StartCoroutine(Fetching(aUrl));
    }

    IEnumerator Fetching(string aUrl)
    {
        // Only the page text is fetched, through WWW, and nothing is rendered; the plug-in loads
        // the url in a native web view over the game.
        var www = new WWW(aUrl);
        yield return www;
        loading = null;
        bool success = www.error == null;
        content = success ? www.text : null;
        if (success && autoShowWhenLoadComplete) Show();
        OnLoadComplete?.Invoke(this, success, www.error);
    }

    public void Stop() { if (loading != null) { StopCoroutine(loading); loading = null; } }
    public void Reload() { if (historyIndex >= 0) Fetch(history[historyIndex]); }
    public void GoBack() { if (CanGoBack()) Fetch(history[--historyIndex]); }
    public void GoForward() { if (CanGoForward()) Fetch(history[++historyIndex]); }

    /// <summary>Shows the view, placed inside the insets the owner asks for.</summary>
    public void Show()
    {
        if (InsetsForScreenOreitation != null)
            insets = InsetsForScreenOreitation(this, Screen.height > Screen.width ? UniWebViewOrientation.Portrait : UniWebViewOrientation.LandScape) ?? insets;
        // Only a flag changes here; the plug-in puts its native view on screen.
        isVisible = true;
    }
    public void Hide() { isVisible = false; }
    /// <summary>
    /// The toolbar is a flag only, and animate is ignored.
    /// </summary>
    public void ShowToolBar(bool animate) { toolBarShown = true; }
    public void HideToolBar(bool animate) { toolBarShown = false; }
    /// <summary>
    /// Only the stored page text is dropped here; the plug-in clears the web view's cache.
    /// </summary>
    public void CleanCache() { content = null; }

    /// <summary>A page's message arrives (as the view would report a "uniwebview://" url).</summary>
    public void ReceiveMessage(string rawMessage) { OnReceivedMessage?.Invoke(this, new UniWebViewMessage(rawMessage)); }

    /// <summary>A key goes down on the device while the view shows: the back key (4) closes it if allowed and the owner agrees.</summary>
    public void ReceiveKeyCode(int keyCode)
    {
        OnReceivedKeyCode?.Invoke(this, keyCode);
        if (keyCode == 4 && backButtonEnable && isVisible) Close();
    }

    void Close()
    {
        bool close = OnWebViewShouldClose == null || OnWebViewShouldClose(this);
        if (!close) return;
        Hide();
        Destroy(this);
    }
}

using UnityEngine;

/// <summary>
/// Wraps one UniWebView component on the same object. Initialize adds it and hooks its events, and
/// Open stores four edge insets and loads a URL. The load-complete event shows the page, and Close
/// hides it. After the view asks to close or UnInitialize destroys it, the reference is null and
/// Open, Close and GoBack do nothing.
/// </summary>
public class NorticeWebView : MonoBehaviour
{
	#region Fields

	//Instance for UniWebView
	private UniWebView _webView;
	
	/// <summary>
	/// Insets handed to UniWebView through InsetsForScreenOreitation; each is 5 until Open
	/// overwrites it.
	/// </summary>
	private int mTop = 5;
	private int mLeft = 5;
	private int mBottom = 5;
	private int mRight = 5;
	#endregion
	
	
	#region Public Methods

	public bool UnInitialize()
	{	
		DestroyImmediate(_webView);
		_webView = null;
		return true;
	}
	
	public bool Initialize()
	{
		//get UniWebView
		_webView = GetComponent<UniWebView>();
		// Handlers are hooked only when this call adds the component; a UniWebView already present
		// is reused without them.
		if (_webView == null)
		{
			_webView = gameObject.AddComponent<UniWebView>() as UniWebView;
			
			_webView.OnReceivedMessage += OnReceivedMessage;
			_webView.OnLoadComplete += OnLoadComplete;
			_webView.OnWebViewShouldClose += OnWebViewShouldClose;
			_webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
			_webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
			_webView.OnReceivedKeyCode += OnReceivedKeyCode;
		}

		return true;
	}

	void OnReceivedKeyCode(UniWebView webView, int keyCode)
	{
		if (keyCode == 4)
		{
			var infoManager = Game.IManager<UserManager>.Instance;
			var info = infoManager.Get<Game.User.Information>();
			info.PrevButton();
		}
	}

	void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
	{
		if (success)
		{
			Debug.Log("OnLoadComplete WebView");
			// The page is shown only after a successful load and stays hidden when loading fails.
			webView.Show();
			webView.backButtonEnable = false;
		}
	}

	void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
	{
	}

	public void ShowAlertInWebview(float time, bool first) 
	{
	}

	void OnEvalJavaScriptFinished(UniWebView webView, string result) {}

	bool OnWebViewShouldClose(UniWebView webView)
	{
		if (webView == _webView)
		{
			// Clearing the reference makes later Open and Close calls return at once until
			// Initialize runs again.
			_webView = null;
			return true;
		}
		return false;
	}
	
	UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView,
	                                               UniWebViewOrientation orientation)
	{
		return new UniWebViewEdgeInsets(mTop, mLeft, mBottom, mRight);
	}

	
	public void Open(string url, int aTop, int aLeft, int aBottom, int aRight)
	{
		if (_webView == null)
			return;
		
		mTop = aTop;
		mLeft = aLeft;
		mBottom = aBottom;
		mRight = aRight;
		
		_webView.url = url;
		// The cache is cleared before every load.
		_webView.CleanCache();
		_webView.HideToolBar(true);
		_webView.Load();
	}

	
	public void Close()
	{
		if (_webView == null)
			return;
		
		_webView.Hide();
	}
	
	public void GoBack()
	{
		if (_webView == null)
			return;
		
		_webView.GoBack();
	}
	#endregion
}

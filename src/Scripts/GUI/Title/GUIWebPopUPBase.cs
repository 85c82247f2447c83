/*
 * Base for popups that show a web page in a native web view laid over a box in the UI. OnBegin
 * attaches one NorticeWebView to the child "PopUp/WebShowArea". Show sizes the view from that
 * box's collider and loads the URL a subclass returns from GetURL. Hide and an application pause
 * hide the view, resuming reopens it, and OnEnd tears it down so the next OnBegin builds a new
 * one.
 */
using UnityEngine;

public class GUIWebPopUPBase : GameGUIIElement
{
	private NorticeWebView m_NorticeWevView;
	private Transform m_viewboxTrans;
	private BoxCollider m_viewBoxCollider;
	private string m_webUrl = string.Empty;

	protected string WebURL
	{
		private get { return m_webUrl; }
		set { m_webUrl = value; }
	}

	public override void Show()
	{
		base.Show();
		ShowWeb();
	}

	public override void Hide()
	{
		base.Hide();
		if (m_NorticeWevView != null)
		{
			m_NorticeWevView.Close();
		}
	}

	public override void OnBegin()
	{
		if (m_NorticeWevView != null)
		{
			return;
		}
		
		m_NorticeWevView = ViewBoxTrans.gameObject.AddComponent<NorticeWebView>();
		m_NorticeWevView.Initialize();
	}

	public override void OnUpdate()
	{
		
	}

	public override void OnEnd()
	{
		if (m_NorticeWevView)
		{
			m_NorticeWevView.UnInitialize();
		}
		m_NorticeWevView = null;
	}
	
	public void CloseWebWiew()
	{
		if (m_NorticeWevView == null)
		{
			return;
		}
		
		m_NorticeWevView.Close();
	}
	
	private void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			m_NorticeWevView.Close();
		}
		else
		{
			ShowWeb();
		}
	}
	
	protected virtual string GetURL()
	{
		// An empty URL makes ShowWeb return before opening, so the base class alone shows no page.
		return string.Empty;
	}
	
	private Transform ViewBoxTrans
	{
		get
		{
			if(m_viewboxTrans == null)
				m_viewboxTrans = MyTrans.FindChild("PopUp/WebShowArea");
			
			return m_viewboxTrans;
		}
	}
	
	private BoxCollider ViewBoxCollider
	{
		get
		{
			if (m_viewBoxCollider == null)
				m_viewBoxCollider = ViewBoxTrans.GetComponent<BoxCollider>(); 

			return m_viewBoxCollider;
		}
	}
	
	private void ShowWeb()
	{
		// Returns until OnBegin has created the web view.
		if (!m_NorticeWevView)
			return;
		
		float dEmulatorH = Game.Initializer.mOriginScreenH;
		float dScreenW = Game.Initializer.mOriginScreenW;
		// Box sizes are scaled by screen width over 1280; a 1920-pixel-wide screen gives a ratio
		// of 1.5.
		float rRatio = dScreenW / 1280.0f;
		
		float boxsizeX = ViewBoxCollider.size.x;
		float boxsizeY = ViewBoxCollider.size.y;
		
		float sizeW = boxsizeX * rRatio;
		float sizeH = boxsizeY * rRatio;
		
		float RecLeft = (dScreenW / 2.0f) - (sizeW / 2.0f);
		float RecTop = (dScreenW / 2.0f) - (sizeW / 2.0f);
		// With a 1920x1080 screen, an 800x500 box and a local y of 20: size 1200x750, left 360,
		// bottom ((1080-60)/2)-375 = 135, and right ((1080+60)/2)-375 = 195.
		float RecBottom = ((dEmulatorH - (ViewBoxCollider.transform.localPosition.y * 2.0f * rRatio)) / 2.0f) - (sizeH / 2.0f);
		float RecRight = ((dEmulatorH + (ViewBoxCollider.transform.localPosition.y * 2.0f * rRatio)) / 2.0f) - (sizeH / 2.0f);

		string url = GetURL();
		if (string.IsNullOrEmpty(url))
			return;

		m_NorticeWevView.Open(url,
		                         (int)RecBottom, (int)RecLeft,
		                         (int)RecRight, (int)RecTop);
	}
}

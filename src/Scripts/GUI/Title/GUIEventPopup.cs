/*
 * Web popup for the event page. It is shown at most once per run and can be suppressed for the
 * rest of the day. The check-box toggle saves a don't-show flag and today's day of month to
 * PlayerPrefs. IsShowDay_Event reads them before LogicTitle pushes the popup state, and Hide pops
 * that state again.
 */
using UnityEngine;
using System;

namespace Game.Title
{
	public class GUIEventPopup : GUIWebPopUPBase
	{
		private const string mEventURL = "http://static.example/shared/DradeRexHtml/event/event.html";
		public GameObject EXT_CheckBox;
	
		private bool mDontShowDay = false;
		
		/// <summary>
		/// Static, so after IsShowDay_Event first returns true, every later call in the process
		/// returns false.
		/// </summary>
		private static bool m_isShow = false;
		
		public void OnClickDayDontShow_Event()
		{
			mDontShowDay = !mDontShowDay;
			
			EXT_CheckBox.gameObject.SetActive(mDontShowDay);
			if (mDontShowDay)
			{
				PlayerPrefs.SetInt("DayOnceEventPopUPShow", 1);
			}
			else
			{
				PlayerPrefs.SetInt("DayOnceEventPopUPShow", 0);
			}
			
			PlayerPrefs.SetInt("DayOnceEventPopUPDay", System.DateTime.Now.Day);
			PlayerPrefs.Save();
		}
		
		public override void OnBegin()
		{
			base.OnBegin();
		}
		
		public override void OnUpdate()
		{
			base.OnUpdate();
		}
		
		public override void OnEnd()
		{
			base.OnEnd();
		}
		
		public override void Show()
		{
			base.Show();
		}
		
		public override void Hide()
		{
			base.Hide();
			IManager<LogicManager>.Instance.PopGameLogic();
		}
	
		protected override string GetURL()
		{
			// The timestamp query makes each opening request a different URL.
			string url = string.Format("{0}?vs={1}", mEventURL, DateTime.Now.ToString("yyyyMMddHHmmss"));
			return url;
		}
		
		public static bool IsShowDay_Event()
		{
			int nNowDay = System.DateTime.Now.Day;
		
			if (false == PlayerPrefs.HasKey("DayOnceEventPopUPDay"))
			{
				PlayerPrefs.SetInt("DayOnceEventPopUPDay", 0);
			}
		
			int nLastShowDay = PlayerPrefs.GetInt("DayOnceEventPopUPDay");
			int nDontShowDay = 0;
			
			if (PlayerPrefs.HasKey("DayOnceEventPopUPShow"))
			{
				nDontShowDay = PlayerPrefs.GetInt("DayOnceEventPopUPShow");
			}
			
			PlayerPrefs.Save();
			
			// Compares only the day of month: with the flag set on the 5th, the popup is hidden on
			// the 5th and may show on the 6th.
			if (nDontShowDay == 1 && nNowDay == nLastShowDay)
			{
				return false;
			}
			
			if (m_isShow)
				return false;
			
			m_isShow = true;
			
			PlayerPrefs.SetInt("DayOnceEventPopUPDay", System.DateTime.Now.Day);
			return true;
		}
	}
}

/*
 * Web popup for the notice page. It follows the same once-per-run and don't-show-today rules as
 * the event popup, with its own PlayerPrefs keys. LogicTitle checks IsShowDay_Nortice before the
 * event check, and Hide pops the notice state.
 */
using UnityEngine;
using System;

namespace Game.Title
{
	public class GUINoticePopup : GUIWebPopUPBase
	{
		private const string mNorticeURL = "http://static.example/shared/DradeRexHtml/notice/notice.html";
		public GameObject EXT_CheckBox;
	
		private bool mDontShowDay = false;
		
		/// <summary>
		/// Static and shared by all instances: after the first true from IsShowDay_Nortice, later
		/// calls in the process return false.
		/// </summary>
		private static bool m_isShow = false;
		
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

		public void OnClickDayDontShow_Nortice()
		{
			mDontShowDay = !mDontShowDay;
			
			EXT_CheckBox.gameObject.SetActive(mDontShowDay);
			if (mDontShowDay)
			{
				PlayerPrefs.SetInt("DayOnceNorticePopUPShow", 1);
			}
			else
			{
				PlayerPrefs.SetInt("DayOnceNorticePopUPShow", 0);
			}
			
			// This saved day is what IsShowDay_Nortice compares with today's day of month.
			PlayerPrefs.SetInt("DayOnceNorticePopUPDay", System.DateTime.Now.Day);
			PlayerPrefs.Save();
		}

		protected override string GetURL()
		{
			string url = string.Format("{0}?vs={1}", mNorticeURL, DateTime.Now.ToString("yyyyMMddHHmmss"));
			return url;
		}

		public static bool IsShowDay_Nortice()
		{
			int nNowDay = System.DateTime.Now.Day;
		
			if (false == PlayerPrefs.HasKey("DayOnceNorticePopUPDay"))
			{
				PlayerPrefs.SetInt("DayOnceNorticePopUPDay", 0);
			}
		
			int nLastShowDay = PlayerPrefs.GetInt("DayOnceNorticePopUPDay");
			int nDontShowDay = 0;
			
			if (PlayerPrefs.HasKey("DayOnceNorticePopUPShow"))
			{
				nDontShowDay = PlayerPrefs.GetInt("DayOnceNorticePopUPShow");
			}
			
			PlayerPrefs.Save();
			
			// Suppressed only when the flag is 1 and the saved day equals today: with the flag set
			// on the 12th, it is hidden on the 12th and may show on the 13th.
			if (nDontShowDay == 1 && nNowDay == nLastShowDay)
			{
				return false;
			}
			
			if (m_isShow)
				return false;
			
			m_isShow = true;
			
			// The flag is left unchanged, so if the popup shows on the 13th, later runs on the
			// 13th are blocked again until the 14th.
			PlayerPrefs.SetInt("DayOnceNorticePopUPDay", System.DateTime.Now.Day);
			return true;
		}
	}
}

/*
 * Wraps a Unity WWW request as a coroutine that yields once per frame until the request finishes
 * or the time limit passes, measured with realtimeSinceStartup. The clock starts at the first
 * MoveNext, so time before the coroutine is first stepped is not counted. Afterward, IsTimeOut
 * tells which case ended it, and GetRequestDuration gives the elapsed seconds.
 */
using System.Collections;
using UnityEngine;

namespace Game.Network
{
	/// <summary>
	/// WWW 요청이 끝나거나 제한 시간이 지날 때까지 기다리는 코루틴.
	/// </summary>
	public class WWWRequest : IEnumerator
	{
		private WWW m_www;
		private float m_timeOut;
		private float m_startTime = -1f;
		private float m_endTime = -1f;
		private bool m_isTimeOut;

		public WWWRequest(WWW www, float timeOut)
		{
			m_www = www;
			m_timeOut = timeOut;
		}

		public bool isDone
		{
			// A null WWW counts as done, so MoveNext stops at its first step.
			get { return m_www == null || m_www.isDone; }
		}

		public bool IsTimeOut()
		{
			return m_isTimeOut;
		}

		/// <summary>
		/// 요청부터 끝(또는 지금)까지 걸린 시간.
		/// </summary>
		public float GetRequestDuration()
		{
			if (m_startTime < 0f)
			{
				return 0f;
			}

			float end = (m_endTime < 0f) ? Time.realtimeSinceStartup : m_endTime;
			return end - m_startTime;
		}

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			if (m_startTime < 0f)
			{
				m_startTime = Time.realtimeSinceStartup;
			}

			if (isDone)
			{
				m_endTime = Time.realtimeSinceStartup;
				return false;
			}

			// With a 10-second limit and a start at 3.0, the first step at or after 13.0 ends the
			// wait as a timeout.
			if (Time.realtimeSinceStartup - m_startTime >= m_timeOut)
			{
				m_isTimeOut = true;
				m_endTime = Time.realtimeSinceStartup;
				return false;
			}

			return true;
		}

		public void Reset()
		{
			m_startTime = -1f;
			m_endTime = -1f;
			m_isTimeOut = false;
		}
	}
}

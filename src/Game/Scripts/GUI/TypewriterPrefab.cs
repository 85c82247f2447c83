/*
 * Wraps one typing line: the setters push a line's text, speed, fade and delay into NGUI's UILabel
 * and TypewriterEffect. ChangeState lets input speed the line up and then skip it. Both natural
 * completion and a skip end in OnFinished, which hands this GameObject to the delegate set with
 * SetEndDelegate.
 */
using System;
using UnityEngine;
using TORROVEL;




namespace Game.GUI
{
	public class TypewriterPrefab : MonoBehaviour
	{
		public enum E_State {
			NONE, FAST, SKIP,
		}

		/// <summary>
		/// Typing speed used after the first ChangeState call; against the default Add speed of 20
		/// it is 25 times faster.
		/// </summary>
		const int ChangeCharsPerSecond = 500;

		#region
		public UILabel EXT_textLable;
		public TypewriterEffect EXT_typewriterEffect;
		#endregion

		#region private
		/// <summary>
		/// Receives this GameObject when the line ends, either from the effect's onFinished event
		/// or from a skip.
		/// </summary>
		Action<GameObject> m_endCallBack;
		E_State m_state;
		#endregion


		public void SetText(string text)
		{
			EXT_textLable.text = text;
		}
		public void SetDelay(float value)
		{
			EXT_typewriterEffect.delayOnPeriod = value;
		}
		public void SetSpeed(int value)
		{
			EXT_typewriterEffect.charsPerSecond = value;
		}
		public void SetFadeInTime(float value)
		{
			EXT_typewriterEffect.fadeInTime = value;
		}
		public void SetFontSize(int value)
		{
			EXT_textLable.fontSize = value;
		}
		public void SetEndDelegate(Action<GameObject> action)
		{
			m_endCallBack = action;
		}

		void OnFinished()
		{
			if (null == m_endCallBack)
				return;

			m_endCallBack(this.gameObject);
		}

		/// <summary>
		/// 재생중이면 빠른 속도로 바꾸고 
		/// 빠른속도 일때 누르면 다음으로 넘어감.
		/// </summary>
		public void ChangeState()
		{
			// Two presses finish a line: NONE moves to FAST with 500 characters per second and no
			// fade, while FAST or SKIP moves to SKIP and fires the end callback without waiting
			// for the effect.
			switch (m_state)
			{
			case E_State.NONE:
				m_state = E_State.FAST;
				EXT_typewriterEffect.charsPerSecond = ChangeCharsPerSecond;
				EXT_typewriterEffect.fadeInTime = 0f;
				break;
			default:
				m_state = E_State.SKIP;
				OnFinished();
				break;
			}
		}

		// Use this for initialization
		void Start()
		{
			// Hooks OnFinished into the effect's onFinished list, so normal completion reaches the
			// same callback as a skip.
			EXT_typewriterEffect.onFinished.Add(
				new EventDelegate(OnFinished));
		}
	}
}

/*
 * Lobby chat logic that forwards show, hide, text and clear calls to a GUIChatting element. It
 * fetches that element in OnBegin, so OnBegin must run before any other member is used.
 */
using UnityEngine;
using SampleClassLibrary;

namespace Game.Lobby
{
	public class Chatting : GameLogicIElement
	{
		private const int			TEXT_LENGTH_MAX							= 68;

		private GUIChatting			m_uiChatting							= null;

		public Chatting()
		{
		}
		
		public void Show()
		{
			m_uiChatting.Show();
		}

		public void Hide()
		{
			m_uiChatting.Hide();
		}

		/// <summary>
		/// Text counts only if its length is from 1 to TEXT_LENGTH_MAX: empty text gives false, 68
		/// characters gives true, 69 gives false.
		/// </summary>
		public bool IsExecute()
		{
			if(0 >= m_uiChatting.GetText().Length)						return false;
			if(TEXT_LENGTH_MAX < m_uiChatting.GetText().Length)			return false;

			return true;
		}

		public string Text
		{
			get
			{
				return m_uiChatting.GetText();
			}

			set
			{
				m_uiChatting.SetText(value);
			}
		}

		public void RemoveInputText()
		{
			m_uiChatting.RemoveInputText();
		}

		public void ClearChatting()
		{
			m_uiChatting.Clear();
		}

		public override void OnBegin()
		{
			m_uiChatting									= GetGUIElement<GUIChatting>(-1, string.Empty);
		}

		public override void OnUpdate()
		{
		}

		public override void OnEnd()
		{
		}
	}
}

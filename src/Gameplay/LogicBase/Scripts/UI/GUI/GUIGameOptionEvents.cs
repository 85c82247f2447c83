/*
 * Passes NGUI slider and toggle changes to the GUIGameOption on the same object, which sets the
 * background or effect volume and mute.
 */
namespace Game.Lobby
{
	using UnityEngine;

	/// <summary>
	/// 게임 옵션 창의 입력 : 배경음, 효과음 볼륨 슬라이더와 음소거
	/// </summary>
	public class GUIGameOptionEvents : MonoBehaviour
	{
		public void OnBgSliderEvent()
		{
			// NGUI sets UIProgressBar.current only while it dispatches a change, so a call from
			// anywhere else finds it null and does nothing.
			if (UIProgressBar.current == null)
				return;

			GUIGameOption gui = gameObject.GetComponent<GUIGameOption>();
			gui.SetBackgroundVolume(UIProgressBar.current.value);
		}

		public void OnEffectSliderEvent()
		{
			if (UIProgressBar.current == null)
				return;

			GUIGameOption gui = gameObject.GetComponent<GUIGameOption>();
			gui.SeteffectVolume(UIProgressBar.current.value);
		}

		public void OnBgMuteEvent()
		{
			if (UIToggle.current == null)
				return;

			GUIGameOption gui = gameObject.GetComponent<GUIGameOption>();
			gui.SetMuteBackGround(UIToggle.current.value);
		}

		public void OnEffectMuteEvent()
		{
			if (UIToggle.current == null)
				return;

			GUIGameOption gui = gameObject.GetComponent<GUIGameOption>();
			gui.SetMuteEffect(UIToggle.current.value);
		}
	}
}

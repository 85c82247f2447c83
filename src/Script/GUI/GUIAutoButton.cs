/*
 * View for the auto-mode toggle. SetActivate shows exactly one of the on and off sprites for the
 * given state. The constructor sets a fixed GUI offset, and the lifecycle hooks are empty.
 */
using Game.GUI;
using TORROVEL;
using UnityEngine;

namespace Game.Battle
{
	public class GUIAutoButton : GameGUIIElement
	{
		public Animation EXT_AutoAnimation;

		public UISprite EXT_AutoOn;

		public UISprite EXT_AutoOff;

		public GUIAutoButton()
		{
			// Fixed screen offset applied through the base GUI element.
			base.GUIOffSet = new Vector3(-433f, -288f, 0f);
		}

		public void SetActivate(bool active)
		{
			if (active)
			{
				this.EXT_AutoOn.gameObject.SetActive(true);
				this.EXT_AutoOff.gameObject.SetActive(false);
			}
			else
			{
				this.EXT_AutoOn.gameObject.SetActive(false);
				this.EXT_AutoOff.gameObject.SetActive(true);
			}
		}

		public override void OnBegin()
		{
		}

		public override void OnUpdate()
		{
		}

		public override void OnEnd()
		{
		}
	}
}

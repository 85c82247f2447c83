/*
 * Shows a skill cut-in. PlayAction fills the skill action panel with the actor and an optional
 * cut-in texture, freezes game time and starts a timer. OnUpdate drives the panel animation from
 * unscaled real time. Once the panel's animation length has passed, it restores the saved time
 * scale, hides the panel and runs the callback once. OnBegin must run first, because it fetches
 * the panel and its animation length.
 */
using UnityEngine;
using TORROVEL;

namespace Game.Battle
{
	public class SkillAction : GameLogicIElement
	{
		private System.Action m_callback = null;

		private float m_startTime;
		private bool m_start = false;
		private float m_length;
		private float m_timeScale;

		private GUISkillAction m_uiSkillAction = null;

		public void PlayAction(Actor actor, string cutinPath, System.Action callback)
		{
			m_uiSkillAction.Activate();
			m_uiSkillAction.UpdatePanel(actor);

			Texture2D texture = Game.IManager<AssetManager>.Instance.Load<Texture2D>(cutinPath);
			if (null != texture)
			{
				Rect rect = new Rect(0.0f, 0.0f, texture.width, texture.height);
				Vector2 pivot = new Vector2(texture.width.Half(), texture.height.Half());
				m_uiSkillAction.EXT_Sprite.sprite2D = Sprite.Create(texture, rect, pivot);
				m_uiSkillAction.EXT_Sprite.width = texture.width;
				m_uiSkillAction.EXT_Sprite.height = texture.height;
			}
			
			startTimer();
			m_callback = callback;
		}

		public override void OnBegin()
		{
			m_uiSkillAction = this.GetGUIElement<GUISkillAction>();
			m_length = m_uiSkillAction.GetAnimationLength();
		}

		public override void OnUpdate()
		{
			if(m_start)
			{
				// Real time is used because Time.timeScale is 0 while the cut-in plays. With a
				// length of 2 seconds, 0.5 seconds in gives an offset of 0.25.
				var passedTime = Time.realtimeSinceStartup - m_startTime;
				if(passedTime >= this.m_length)
				{
					m_uiSkillAction.SetAnimationOffset(1.0f);
					m_callback();
					m_callback = null;

					endTimer();
				}
				else
				{
					m_uiSkillAction.SetAnimationOffset(passedTime / m_length);
				}
			}
		}

		public override void OnEnd()
		{
		}

		private void startTimer()
		{
			m_uiSkillAction.Activate();
			m_timeScale = Time.timeScale;
			Time.timeScale = 0.0f;
			m_start = true;
			m_startTime = Time.realtimeSinceStartup;
		}
		private void endTimer()
		{
			Time.timeScale = m_timeScale;
			m_start = false;

			m_uiSkillAction.Deactivate();
		}
	}
}

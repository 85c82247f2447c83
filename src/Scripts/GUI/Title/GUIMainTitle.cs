/*
 * Title screen that plays a Spine animation sequence. START plays once and then hands over to a
 * looping IDLE with the touch prompt shown. END hides the prompt and runs the caller's action once
 * when it finishes.
 */
using UnityEngine;
using Spine;
using System;
using System.Security.Policy;

namespace Game.Title
{
	public class GUIMainTitle : GameGUIIElement
	{
		public UILabel	EXT_TouchText;
		public SkeletonAnimation	EXT_TitleAnimation;
		/// <summary>
		/// Names indexed by E_AnimationState (END 0, IDLE 1, START 2). NONE equals the length, so
		/// PlayEffect must not be given NONE.
		/// </summary>
		public string[] EXT_AniName = new string[(int)E_AnimationState.NONE];
		private E_AnimationState m_aniState = E_AnimationState.NONE;
		private Action m_endAction;

		public UIPopupList EXT_Serverlist;
		
		public E_AnimationState AniState
		{
			get {return m_aniState;}
		}
		
		public void PlayEffect(E_AnimationState state, Action endProc)
		{
			string name = EXT_AniName[(int)state];
			bool loop = false;
			
			if(state == E_AnimationState.IDLE)
				loop = true;
			
			if(state == E_AnimationState.END)
			{
				m_endAction = endProc;
				
				EXT_TouchText.gameObject.SetActive(false);
			}
			
			EXT_TitleAnimation.Reset();
			EXT_TitleAnimation.Update();
			
			EXT_TitleAnimation.state.SetAnimation(0,name,loop);
			// Removing before adding keeps exactly one EndAnimation subscription however often
			// PlayEffect runs.
			EXT_TitleAnimation.state.End -= EndAnimation;
			EXT_TitleAnimation.state.End += EndAnimation;
			
			m_aniState = state;
		}
		
		private void EndAnimation(Spine.AnimationState state, int trackIndex)
		{		
			if(m_aniState == E_AnimationState.START)
			{
				PlayEffect(E_AnimationState.IDLE, null);
				
				EXT_TouchText.gameObject.SetActive (true);
			}
			
			if(m_aniState == E_AnimationState.END)
			{
				if(m_endAction != null)
				{
					m_endAction();
					// Cleared after the call so a later end event cannot run the same action
					// again.
					m_endAction = null;
				}
			}
		}
		
		public override void OnBegin()
		{
			EXT_TouchText.gameObject.SetActive (true);
		}
		
		public override void OnUpdate()
		{
		}
		
		public override void OnEnd()
		{
			
		}

		public enum E_AnimationState
		{
			END = 0,
			IDLE,
			START,
			NONE
		}
	}
}

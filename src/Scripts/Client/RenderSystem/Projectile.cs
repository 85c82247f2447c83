/*
 * Drives one projectile's Spine animation and reports its hit and its end to callbacks. Load sets
 * the asset, facing and animation, then subscribes to the animation's event, complete and end
 * notifications. A Spine event named "a" triggers the hit callback. On the first completion the
 * tracks are cleared. On end, when an end callback was given, the object is hidden before that
 * callback runs.
 */
using UnityEngine;
using Game.Effect;
using TORROVEL;
using Spine;

namespace Game.Battle
{
	public class Projectile : MonoBehaviour {
		private SkeletonAnimation m_skeletonAnimation;
		private System.Action m_hitCallback;
		private System.Action m_endCallBack;

		private void Awake()
		{
			m_skeletonAnimation = gameObject.GetComponent<SkeletonAnimation>();
		}

		public void Load(SkeletonDataAsset dataAsset, string aniname, float direction, System.Action hitCallBack = null, System.Action endCallBack = null)
		{
			m_hitCallback = hitCallBack;
			m_endCallBack = endCallBack;

			m_skeletonAnimation.skeletonDataAsset = dataAsset;
			m_skeletonAnimation.Reset();
			m_skeletonAnimation.state.SetAnimation( 0, aniname, true );
			// A direction below zero mirrors the skeleton; zero or above leaves it unmirrored.
			m_skeletonAnimation.skeleton.FlipX = direction < 0 ? true : false;
			m_skeletonAnimation.Update(0);
			m_skeletonAnimation.state.End += new Spine.AnimationState.StartEndDelegate(EndAnimation);
			m_skeletonAnimation.state.Complete += new Spine.AnimationState.CompleteDelegate(CompleteAnimation);
			m_skeletonAnimation.state.Event += new Spine.AnimationState.EventDelegate(EventAnimation);

			gameObject.SetActive(true);
		}

		private void EventAnimation(Spine.AnimationState state, int trackIndex, Spine.Event e)
		{
			if(e.Data.name == "a")
			{
				if( m_hitCallback != null)
					m_hitCallback();
			}
		}

		private void EndAnimation(Spine.AnimationState state, int trackIndex)
		{
			if( m_endCallBack != null)
			{
				// A new delegate to the same method removes the earlier subscription, because
				// delegates compare equal by target and method.
				m_skeletonAnimation.state.End -= new Spine.AnimationState.StartEndDelegate(EndAnimation);

				gameObject.SetActive(false);
				m_endCallBack();
			}
		}

		private void CompleteAnimation(Spine.AnimationState state, int trackIndex, int loopCount)
		{
			m_skeletonAnimation.state.ClearTracks();
			m_skeletonAnimation.state.Complete -= new Spine.AnimationState.CompleteDelegate(CompleteAnimation);
		}

	}
}

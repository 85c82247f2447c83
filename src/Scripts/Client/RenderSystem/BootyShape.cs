/*
 * Plays a drop item's Spine animation. The component cached in Awake gets the new skeleton asset,
 * is reset and set to the given animation, posed at time zero, and then shown.
 */
using UnityEngine;
using Game.Effect;
using TORROVEL;
using Spine;

namespace Game.Battle
{
	public class BootyShape : MonoBehaviour {
		private SkeletonAnimation m_skeletonAnimation;

		private void Awake()
		{
			m_skeletonAnimation = gameObject.GetComponent<SkeletonAnimation>();
		}

		public void Load(SkeletonDataAsset dataAsset, string aniname)
		{
			m_skeletonAnimation.skeletonDataAsset = dataAsset;
			m_skeletonAnimation.Reset();
			m_skeletonAnimation.loop = false;
			m_skeletonAnimation.state.SetAnimation( 0, aniname, true );
			m_skeletonAnimation.Update(0);

			gameObject.SetActive(true);
		}
	}
}

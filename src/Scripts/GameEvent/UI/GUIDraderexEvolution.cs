/*
 * Plays an effect once. PlayEvolution loads a Spine skeleton asset into EXT_Animation and resets
 * and updates it so the new data applies. It then starts the non-looping "animation" on track 0.
 */
using UnityEngine;

namespace Game.Lobby
{
	public class EvolutionAnimation : MonoBehaviour
	{
		public string EXT_EffectPath;
		public string EXT_BackgroundPath;

		public SkeletonAnimation EXT_Animation;
		public SkeletonAnimation EXT_BackgroundAnimation;

		public void PlayEvolution()
		{
			SkeletonDataAsset evolutionEffect = IManager<AssetManager>.Instance.Load<SkeletonDataAsset>("Data/SpineAnimation/DraderexEvolution/skeleton.asset");
			EXT_Animation.skeletonDataAsset = evolutionEffect;
			EXT_Animation.Reset();
			EXT_Animation.Update();

			EXT_Animation.state.SetAnimation(0, "animation", false);
		}

		
	}

}

/*
 * Builds the battle backdrop from a stage record by loading up to five Spine layers, from
 * background to foreground effect, and starts the stage's weather particles. Each layer goes
 * through LoadAnimation, which leaves that layer untouched when its path is empty, its asset fails
 * to load or the named animation is missing. OnEnd resets each layer that still exists and then
 * drops the references.
 */
using UnityEngine;
using Game.Table;
using TORROVEL;
using Game.Effect;

namespace Game.Battle
{
	public class RenderMap : GameRenderIElement
	{
		public SkeletonAnimation EXT_Background = null;
		public SkeletonAnimation EXT_BackgroundEffect = null;
		public SkeletonAnimation EXT_Road = null;
		public SkeletonAnimation EXT_Foreground = null;
		public SkeletonAnimation EXT_ForegroundEffect = null;

		public void LoadMap(Stage stageData)
		{
			LoadAnimation(stageData.BackPath, stageData.BackName, EXT_Background);
			LoadAnimation(stageData.BackEffectPath, stageData.BackEffectName, EXT_BackgroundEffect);
			LoadAnimation(stageData.CenterPath, stageData.CenterName, EXT_Road);
			LoadAnimation(stageData.FrontPath, stageData.FrontName, EXT_Foreground);
			LoadAnimation(stageData.FrontEffectPath, stageData.FrontEffectName, EXT_ForegroundEffect);
			
            
            
            //날씨
            SingleMonoBehaviour<ParticleEmitterManager>.Instance.Play(stageData.Weather);
		}

		public override void OnBegin()
		{ 
		}

		public override void OnUpdate()
		{
		}

		public override void OnEnd()
		{
			// The implicit bool test on a Unity object skips destroyed layers as well as null
			// ones.
			if (EXT_Background)
				EXT_Background.Reset();
			
			if (EXT_BackgroundEffect)
				EXT_BackgroundEffect.Reset();
			
			if (EXT_Road)
				EXT_Road.Reset();
			
			if (EXT_Foreground)
				EXT_Foreground.Reset();
			
			if (EXT_ForegroundEffect)
				EXT_ForegroundEffect.Reset();


			EXT_Background = null;
			EXT_BackgroundEffect = null;
			EXT_Road = null;
			EXT_Foreground = null;
			EXT_ForegroundEffect = null;
		}

		public void LoadAnimation(string path, string animationName, SkeletonAnimation skelAnimation)
		{
			if (string.IsNullOrEmpty(path))
				return;

			SkeletonDataAsset asset = Game.IManager<AssetManager>.Instance.Load<SkeletonDataAsset>(path);
			if (null == asset)
				return;

			if (asset.GetSkeletonData(true).FindAnimation(animationName) == null)
				return;

			skelAnimation.skeletonDataAsset = asset;
			// Reset rebuilds the skeleton from the newly assigned asset before the looping
			// animation is set on track 0.
			skelAnimation.Reset();
			TimeController.Instance.AddSkeletonAnimation(skelAnimation);
			skelAnimation.state.SetAnimation(0, animationName, true);
		}
	}
}

/*
 * Plays Spine effects on pooled objects, with one AnimationPool per asset path, loaded on first
 * request and cached in m_effects. OnBegin must run before Play, because Play parents each effect
 * under the layer object OnBegin creates. The Identity that Play returns stays in m_playing until
 * animationEnd returns the object to its pool; animationEnd is reached through the AnimationEvent
 * delegate or through RemoveEffect. Fixed updates keep targeted effects on their targets, and
 * OnPrevScene stops everything and drops all pools.
 */
using TORROVEL;
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Spine;
using Game.Battle;
using Game.Table;

namespace Game.Effect
{
	public class Manager : IManager<Manager>
	{
		/// <summary>
		/// Used when Play gets flip: a half turn about Y mirrors the effect.
		/// </summary>
		public Vector3 FLIP = new Vector3(0, 180, 0);

		private int										m_layer;
		private GameObject								m_effectLayer;
		/// <summary>
		/// Added to every placed position, so (1, 2, 0) becomes (1, 2, -0.1).
		/// </summary>
		private Vector3									m_revision = new Vector3(0, 0, -0.1f);
		private Dictionary<string, AnimationPool>		m_effects = new Dictionary<string, AnimationPool>();
		private HashSet<Identity>						m_playing = new HashSet<Identity>();
		private float									m_timeScale = 1f;

		public Manager()
		{}

		public float TimeScale
		{
			get { return m_timeScale; }
			set { m_timeScale = value; }
		}
		
		public int Layer
		{
			get { return m_layer; }
			set { m_layer = value; }
		}
		public override void OnBegin()
		{
			m_effectLayer = new GameObject("Effect Layer");
			m_effectLayer.transform.parent = TopManager.transform;
		}
		
		public override void OnFixedUpdate()
		{
			foreach(Identity effect in m_playing)
			{
				// Effects with no target stay where Play put them. A targeted effect follows the
				// ActorShape point that TargetBoneName picks, or the centre for an unknown value;
				// without an ActorShape it follows the target's own position.
				if(null != effect.Target)
				{
					//position change.
					ActorShape actorShape = effect.Target.GetComponent<ActorShape>();
					if(actorShape != null)
					{
						Vector3 bonePosition;
						switch(effect.TargetBoneName)
						{
							case SKILL_OPTION_EFFECT_POS.TOP:
								bonePosition = actorShape.GetCenterTopPosition();
								break;

							case SKILL_OPTION_EFFECT_POS.CENTER:
								bonePosition = actorShape.GetCenterPosition();
								break;

							case SKILL_OPTION_EFFECT_POS.BOTTOM:
								bonePosition = actorShape.GetCenterBottomPosition();
								break;

							default:
								bonePosition = actorShape.GetCenterPosition();
								break;
						}
						effect.Animation.gameObject.transform.position = bonePosition + effect.Revision;
					}

					else
					{
						effect.Animation.gameObject.transform.position = effect.Target.transform.position + effect.Revision;
					}
				}
			}
		}
		
		public override void OnEnd()
		{}

		public override void OnPrevScene()
		{
			// Stops from a snapshot, so the loop stays valid even if ending a track changes
			// m_playing.
			List<Identity> effects = new List<Identity>();
			foreach(Identity effect in m_playing)
			{
				effects.Add(effect);
			}
			
			foreach(Identity effect in effects)
			{
				Stop(effect);
			}
			
			foreach(AnimationPool effect in m_effects.Values)
			{
				effect.DestroyAllObjects();
			}
			
			// After this, every asset is loaded again on its next EffectPool call.
			m_playing.Clear();
			m_effects.Clear();
		}
		

		public override void OnNextScene()
		{}

		public float GetEffectDuration(string path, string name)
		{
			AnimationPool pool = EffectPool(path);
			// Returns 0 for an asset that fails to load or an unknown animation name; if the asset
			// loads, its pool is cached either way.
			if(pool == null)
				return 0f;

			Spine.Animation animation = pool.SkeletonDataAsset.GetAnimationStateData().skeletonData.FindAnimation(name);
			if(animation == null)
				return 0f;

			return animation.Duration;
		}

		public SkeletonData GetEffectSkeletonData(string path)
		{
			AnimationPool pool = EffectPool(path);
			if(pool == null)
				return null;

			return pool.SkeletonDataAsset.GetAnimationStateData().skeletonData;
		}
		
		private AnimationPool EffectPool(string path)
		{
			AnimationPool effectObj = null;
			if(!m_effects.ContainsKey(path))
			{
				SkeletonDataAsset asset = IManager<AssetManager>.Instance.Load<SkeletonDataAsset>(path);
				// A failed load caches nothing, so the next call tries the load again.
				if(null == asset)
					return null;
				
				effectObj = new AnimationPool(asset);
				m_effects.Add(path, effectObj);
			}
			else
			{
				effectObj = m_effects[path];
			}

			return effectObj;
		}

		public Identity PlayHit(string path, string name, Vector3 position, System.Action hitcallback = null, bool flip = false, bool loop = false, GameObject target = null, System.Action<GameObject> callback = null, System.Action<Identity, Spine.Event> triggercallback = null)
		{
			return Play(path, name, position, flip, loop, target, callback, triggercallback);
		}
		
		public Identity Play(string path, string name, Vector3 position, bool flip = false, bool loop = false, GameObject target = null, System.Action<GameObject> callback = null, System.Action<Identity, Spine.Event> triggercallback = null)
		{
			// Reports null to callback only here; a failed load below returns null without calling
			// it.
			if(string.IsNullOrEmpty(path) || string.IsNullOrEmpty(name))
			{
				if(null != callback)
					callback(null);

				return null;
			}
			
			AnimationPool effectObj = EffectPool(path);
			if(null == effectObj)
				return null;
			
			GameObject pEffect						= effectObj.Request();
			Identity identity						= new Identity(path, pEffect, target, m_revision);
			SkeletonAnimation SA					= pEffect.GetComponent<SkeletonAnimation>();
			SA.state.SetAnimation(0, name, loop);
			TimeController.Instance.AddSkeletonAnimation(SA);
			
			AnimationEvent evt						= pEffect.GetComponent<AnimationEvent>();
			// Sends the animation's end to animationEnd, which returns the object to its pool.
			evt.Delegate							= animationEnd;
			evt.Identity							= identity;
			evt.EndDelegate							= callback;
			evt.TriggerDelegate						= triggercallback;
			
			pEffect.gameObject.layer				= Layer;
			pEffect.transform.parent				= m_effectLayer.transform;
			pEffect.transform.position				= position + m_revision;
			pEffect.transform.localScale			= Vector3.one;

			pEffect.transform.eulerAngles			= flip ? FLIP : Vector3.zero;
			
			// Registered before activation. Update(0) then applies the first pose without
			// advancing time, so a reused object doesn't show its previous pose.
			m_playing.Add(identity);
			pEffect.SetActive(true);
			
			SA.Update(0);
			
			return identity;
		}
		
		public void PlayAnother(Identity identity, string name, bool loop = false)
		{
			if(string.IsNullOrEmpty(name))
				return;
			
			SkeletonAnimation SA = identity.Animation;
			AnimationEvent evt = SA.GetComponent<AnimationEvent>();
			
			// Detaching the handler while track 0 is cleared keeps the End event of the old
			// animation from reaching EndAnimation; it is reattached for the new animation.
			SA.state.End -= evt.EndAnimation;
			SA.state.ClearTrack(0);
			SA.state.End += evt.EndAnimation;
			SA.state.SetAnimation(0, name, loop);
			SA.gameObject.SetActive(true);
			
			SA.Update(0);
		}

		/// <summary>
		/// Stop the specified identity.
		/// </summary>
		/// <param name="identity">Identity.</param>
		public void Stop(Identity identity)
		{
			if(!m_playing.Contains(identity))
				return;
			
			if(null == identity.Animation)
				return;
			
			// Only clears tracks; the object goes back to its pool through animationEnd, not here.
			identity.Animation.state.ClearTracks();
		}

		public void SetActive(Identity identity, bool isActive)
		{
			if(!m_playing.Contains(identity))
				return;
			
			if(null == identity.Animation)
				return;

			identity.Animation.gameObject.SetActive(isActive);
		}

		public void RemoveEffect(Identity identity)
		{
			// Ends the effect at once, as a finished animation does.
			animationEnd(identity, null);
		}

		private void animationEnd(Identity identity, GameObject animationObject)
		{
			m_playing.Remove(identity);

			// A Key missing from m_effects, as after OnPrevScene, makes the indexer throw.
			m_effects[identity.Key].Return(identity.Animation.gameObject);
			identity.Animation.gameObject.SetActive(false);
		}
	}
}

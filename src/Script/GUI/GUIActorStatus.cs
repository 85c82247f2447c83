/*
 * Creates, tracks and removes the HUD attached to each actor. AddHUD instantiates a prefab,
 * registers its component as an observer on the actor and parents it under this GUI. It records
 * the HUD in m_hudList keyed by actor. Friend and enemy HUDs start at the actor's view position
 * and get a FollowTarget that tracks the actor at head height. The boss HUD instead sits at its
 * own fixed screen position. Each actor can hold only one HUD, since a second Dictionary.Add for
 * the same key throws.
 */
using Game.GUI;
using TORROVEL;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Battle
{
	public class GUIActorStatus : GameGUIIElement
	{
		public class HUDObject
		{
			public GameObject Target;

			public E_ActorType ActorType;

			public HUDObject(GameObject target, E_ActorType actorType)
			{
				this.Target = target;
				this.ActorType = actorType;
			}
		}

		public GameObject EXT_ActorHUD;

		public GameObject EXT_ActorBossHUD;

		public GameObject EXT_ActorEnemyHUD;

		public float EXT_UpRevision;

		/// <summary>
		/// One HUD per actor; SetVisible and RemoveHUD find HUDs through this map.
		/// </summary>
		private Dictionary<Actor, GUIActorStatus.HUDObject> m_hudList = new Dictionary<Actor, GUIActorStatus.HUDObject>();

		public GUIActorStatus()
		{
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

		public void AddFriendHUD(Actor actor)
		{
			GUIActorHUD hud = this.AddHUD<GUIActorHUD>(actor, this.EXT_ActorHUD);
			this.reposition(hud.gameObject, hud.Actor);
			this.attachFollow(hud.gameObject, actor);
		}

		public void AddEnemyHUD(Actor actor)
		{
			GUIActorEnemyHUD hud = this.AddHUD<GUIActorEnemyHUD>(actor, this.EXT_ActorEnemyHUD);
			this.reposition(hud.gameObject, hud.Actor);
			this.attachFollow(hud.gameObject, actor);
		}

		public void AddBossHUD(Actor actor)
		{
			GUIActorBossHUD hud = this.AddHUD<GUIActorBossHUD>(actor, this.EXT_ActorBossHUD);
			// Boss HUDs take no FollowTarget and stay at the position set on the prefab component.
			hud.transform.localPosition = hud.EXT_ScreenPosition;
		}

		private Type AddHUD<Type>(Actor actor, GameObject prefab) where Type : ActorObserver.Entity
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(prefab);
			Type component = gameObject.GetComponent<Type>();
			actor.Observer.AddObserver(component);
			gameObject.transform.parent = base.transform;
			// Setting transform.parent keeps the world transform, so the local scale is reset to
			// one after parenting.
			gameObject.transform.localScale = Vector3.one;
			this.m_hudList.Add(actor, new GUIActorStatus.HUDObject(gameObject, actor.ActorType));
			return component;
		}

		public void RemoveHUD<Type>(Actor actor) where Type : ActorObserver.Entity
		{
			GUIActorStatus.HUDObject hudObject;
			// Actors without a HUD are ignored, so removing twice is harmless.
			if (!this.m_hudList.TryGetValue(actor, out hudObject) || hudObject == null)
			{
				return;
			}
			Type component = hudObject.Target.GetComponent<Type>();
			// The observer is unregistered before the object is destroyed; the non-generic
			// RemoveHUD below only destroys and forgets the entry.
			actor.Observer.RemoveObserver(component);
			this.RemoveHUD(actor);
		}

		public void RemoveHUD(Actor actor)
		{
			GUIActorStatus.HUDObject hudObject;
			if (!this.m_hudList.TryGetValue(actor, out hudObject) || hudObject == null)
			{
				return;
			}
			UnityEngine.Object.Destroy(hudObject.Target);
			this.m_hudList.Remove(actor);
		}

		public void SetVisible(bool visible)
		{
			// Applies to every tracked HUD, the boss HUD included.
			foreach (GUIActorStatus.HUDObject current in this.m_hudList.Values)
			{
				current.Target.SetActive(visible);
			}
		}

		private void reposition(GameObject obj, Actor actor)
		{
			obj.transform.localPosition = actor.View.GetPosition();
			obj.transform.localScale = Vector3.one;
		}

		private void attachFollow(GameObject obj, Actor actor)
		{
			Game.GUI.FollowTarget follow = obj.GetComponent<Game.GUI.FollowTarget>();
			follow.GameCamera = SceneBase.Instance.GameViewCamera;
			follow.UICamera = SceneBase.Instance.UIViewCamera;
			follow.Target = actor.View.Current.transform;
			// FixPosY is the head's height above the actor's transform; a head point at y 2.5 on a
			// transform at y 1.0 gives 1.5.
			follow.FixPosY = actor.View.GetHeadPoint().y - actor.View.Current.transform.position.y;
		}
	}
}

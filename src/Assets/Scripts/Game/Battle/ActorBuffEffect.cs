/*
 * Tracks one follow effect per buff index on the actor, playing it when the buff turns active and
 * stopping it when the buff turns inactive. Buffs carrying an unusual-condition option also switch
 * the actor's state and disable it, and restore both when the buff ends. Enabling toggles effect
 * visibility; destruction stops all effects.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game.Battle
{
	public class ActorBuffEffect : ActorObserver.Entity
	{
		/// <summary>
		/// Keyed by buff table index, so each buff kind holds at most one effect at a time.
		/// </summary>
		private Dictionary<int, Effect.Identity> m_effects = new Dictionary<int, Effect.Identity>();

		#region Method

		public override void OnEnabled(bool enable)
		{
			foreach (var item in m_effects.Values)
			{
				if (item != null) item.Animation.gameObject.SetActive(enable);
			}
		}

		public override void OnLevelChanged() { }

		public override void OnHPChanged() { }

		public override void OnSPChanged() { }

		public override void OnBuffChanged()
		{
			Buff buff = Actor.GetElement<Buff>();
			buff.ForeachAll(delegate(BuffData stock)
			{
				Table.Buff data = stock.Data;
				bool isEffect = m_effects.ContainsKey(data.Index);

				if (!(stock.IsActive) && isEffect)
				{
					// The actor's state is restored before its effect is stopped and removed.
					ActorUnusualcondition(false, stock);

					Effect.Manager.Instance.Stop(m_effects[data.Index]);
					m_effects.Remove(data.Index);
				}
				if (stock.IsActive && !isEffect)
				{
					var identity = Effect.Manager.Instance.Play(data.FollowEffectPath, data.FollowEffectName, Actor.View.GetPosition(), false, true, Actor.View.Current.gameObject);

					m_effects.Add(data.Index, identity);
					
					ActorUnusualcondition(true, stock, identity);
				}
			});
		}

		private void ActorUnusualcondition(bool isSet, BuffData data, Effect.Identity identity = null)
		{
			for (int k = 0; k < data.Data.Options.Length; k++)
			{
				// Runs once per matching option, so repeated options reapply the same changes.
				if (data.Data.Options[k].Code == E_OptionCode.UNUSUAL_CONDITION)
				{
					if (isSet){

						if (identity != null)
						{
							// Scales the effect to the actor view's current scale.
							identity.Animation.gameObject.transform.localScale = new Vector2(Actor.View.Current.Scale, Actor.View.Current.Scale);
						}

						Actor.ActorState = E_ActorState.UNUSUAL_CONDITION;
						Actor.SetEnable(false);

						if (identity != null) identity.Animation.gameObject.SetActive(true);
					}
					else
					{
						Actor.ActorState = Actor.PrevActorState;
						Actor.SetEnable(true);
					}
				}
			}
		}

		public override void OnDestroy()
		{
			foreach (var item in m_effects.Values)
			{
				// Stops every tracked effect before clearing, so none remain after the actor.
				Effect.Manager.Instance.Stop(item);
			}
			m_effects.Clear();
		}

		#endregion
	}
}

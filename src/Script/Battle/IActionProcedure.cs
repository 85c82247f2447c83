/*
 * Abstract base for handlers that react to the result of an action. Each result kind has its own
 * callback: heal, hit, critical, buff status, death, guard, and per-turn damage, heal and SP.
 * Subclasses receive the GameProcess at construction and keep it in m_process for use inside
 * callbacks. GetProcess exposes it to outside callers.
 */
using Game.Sound;
using Game.Table;
using Game.Values;

namespace Game.Battle
{
	public abstract class IActionProcedure
	{
		protected GameProcess m_process;

		protected IActionProcedure(GameProcess process)
		{
			this.m_process = process;
		}

		public abstract void OnHeal(Game.Table.Action actionData, Actor actor, Actor target, int[] value);

		public abstract void OnHit(Game.Table.Action actionData, Actor actor, Actor target, int[] value);

		public abstract void OnCritical(Game.Table.Action actionData, Actor actor, Actor target, int[] value);

		public abstract void OnStatus(Game.Table.Action actionData, Actor actor, Actor target, Buff buffData);

		public abstract void OnDeath(Game.Table.Action actionData, Actor actor, Actor target, int[] value);

		/// <summary>
		/// A second death callback that carries only the dead actor, with no action or attacker
		/// context.
		/// </summary>
		public abstract void OnDeath(Actor target);

		public abstract void OnGuard(Game.Table.Action actionData, Actor actor, Actor target, int[] value);

		public abstract void OnTurnDamage(Actor target, float damage);

		public abstract void OnTurnHeal(Actor target, float damage);

		public abstract void OnTurnSP(Actor target, float damage);

		public GameProcess GetProcess()
		{
			return this.m_process;
		}
	}
}

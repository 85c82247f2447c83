/*
 * Friend-side handlers for the outcome of an action on a target. Heal, hit, critical, guard, turn
 * damage and turn heal only pass their arguments on to BaseProcedure. OnStatus has an empty body,
 * so buff results get no handling at this level. OnDeath runs the base handling first and then
 * drops the acting actor's target if that target is the one that died.
 */
using Game.Battle;
using Game.Sound;
using Game.Table;
using Game.Values;
using TORROVEL;
using Log = Game.Log;

namespace Game.Battle
{
	public class FriendProcedure : BaseProcedure
	{
		public FriendProcedure(GameProcess process) : base(process)
		{
		}

		public override void OnHeal(Game.Table.Action actionData, Actor actor, Actor target, int[] value)
		{
			base.OnHeal(actionData, actor, target, value);
		}

		public override void OnHit(Game.Table.Action actionData, Actor actor, Actor target, int[] value)
		{
			base.OnHit(actionData, actor, target, value);
		}

		public override void OnCritical(Game.Table.Action actionData, Actor actor, Actor target, int[] value)
		{
			base.OnCritical(actionData, actor, target, value);
		}

		public override void OnStatus(Game.Table.Action actionData, Actor actor, Actor target, Buff buffData)
		{
		}

		public override void OnDeath(Game.Table.Action actionData, Actor actor, Actor target, int[] value)
		{
			base.OnDeath(actionData, actor, target, value);
			// The target is cleared only when it is the actor that just died, so an actor aiming
			// at someone else keeps its choice.
			if (actor.TargetActor == target)
			{
				actor.TargetActor = null;
			}
		}

		public override void OnGuard(Game.Table.Action actionData, Actor actor, Actor target, int[] value)
		{
			base.OnGuard(actionData, actor, target, value);
		}

		public override void OnTurnDamage(Actor target, float damage)
		{
			base.OnTurnDamage(target, damage);
		}

		public override void OnTurnHeal(Actor target, float damage)
		{
			base.OnTurnHeal(target, damage);
		}
	}
}

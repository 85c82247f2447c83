/*
 * Turns combat results into feedback on the target: a hit sound, a damage or heal motion typed by
 * the result, and the death sequence. Hit and critical get their damage type from CombatCalculate
 * comparing attacker and target. Heal, guard and per-turn damage, heal and SP use fixed types.
 * EnemyProcedure adds a notice to the skill container after the base death handling.
 */
using Game.Table;



namespace Game.Battle
{
public class BaseProcedure : IActionProcedure
	{
		public BaseProcedure(GameProcess process)
			: base(process)
		{
		}

		public override void OnHeal(Action actionData, Actor actor, Actor target, int[] value)
		{
			ProcedureFunction.PlayHitSound(actionData);
			ProcedureFunction.DamageMotion(target, value, E_DamageType.HEAL, string.Empty);
		}

		public override void OnHit(Action actionData, Actor actor, Actor target, int[] value)
		{
			ProcedureFunction.PlayHitSound(actionData);
			E_DamageType dmgType = CombatCalculate.CheckPropertyMultifly(actor, target);
			ProcedureFunction.DamageMotion(target, value, dmgType, "damage");
		}

		public override void OnCritical(Action actionData, Actor actor, Actor target, int[] value)
		{
			ProcedureFunction.PlayHitSound(actionData);
			E_DamageType dmgType = CombatCalculate.CheckPropertyMultifly(actor, target);
			ProcedureFunction.DamageMotionCritical(target, value, dmgType, "damage");
		}

		public override void OnStatus(Action actionData, Actor actor, Actor target, Buff buffData)
		{

		}

		/// <summary>
		/// The action, attacker and values are ignored; only the target is passed on.
		/// </summary>
		public override void OnDeath(Action actionData, Actor actor, Actor target, int[] value)
		{
			OnDeath(target);
		}

		/// <summary>
		/// Sets DEATH first, then plays "damage" followed by "die". The particle, the death sound
		/// and the removal from LogicWorld run in the callback.
		/// </summary>
		public override void OnDeath(Actor target)
		{
			target.ActorState = E_ActorState.DEATH;

			// death 동작 모션 
			AnimationControl aniControl = target.GetElement<AnimationControl>();
			aniControl.PlayNPlay("damage", "die", () =>
			{
				// death 파티클에 대한 처리
				TORROVEL.SingleMonoBehaviour<ParticleManager>.Instance.Play("Death", target.View.GetCenterPosition());
                Sound.Player.Effect(Sound.E_Type.INGAME_DRADEREX_DEATH);

                LogicWorld lw = IManager<LogicManager>.Instance.Get<LogicWorld>();
				lw.RemoveActor(target);
			});
		}

		public override void OnGuard(Action actionData, Actor actor, Actor target, int[] value)
		{
			ProcedureFunction.PlayHitSound(actionData);
			ProcedureFunction.DamageMotion(target, value, E_DamageType.GUARD, string.Empty);
		}

		public override void OnTurnDamage(Actor target, float damage)
		{
			// The float amount is truncated to int, so 12.9 shows as 12.
			int[] value = { (int)damage };
			ProcedureFunction.DamageMotion(target, value, E_DamageType.DOT, string.Empty);
		}

		public override void OnTurnHeal(Actor target, float damage)
		{
			int[] value = { (int)damage };
			ProcedureFunction.DamageMotion(target, value, E_DamageType.HEAL, string.Empty);
		}

		public override void OnTurnSP(Actor target, float damage)
		{
			int[] value = { (int)damage };
			ProcedureFunction.DamageMotion(target, value, E_DamageType.SP, string.Empty);
		}
	}

	public class EnemyProcedure : BaseProcedure
	{
		public EnemyProcedure(GameProcess process)
			: base(process)
		{

		}

		public override void OnDeath(Action actionData, Actor actor, Actor target, int[] value)
		{
			// The skill container is notified right after PlayNPlay is started, not from its
			// completion callback.
			base.OnDeath(actionData, actor, target, value);

			UnitSkillContainer skillConatiner = IManager<LogicManager>.Instance.Get<UnitSkillContainer>();
			skillConatiner.ActorDeath(target);
		}
	}
}

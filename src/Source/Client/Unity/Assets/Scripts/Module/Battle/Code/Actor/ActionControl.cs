/*
 * Simulate drops the previous results and classifies the skill. It computes each target's total
 * and splits it into one share per hit the HitState expects. Each Apply call then gives every
 * target its next share and fires the hit, critical or heal callback, plus lifesteal on damage. It
 * runs buff or debuff removal when counter.IsStartDamege() is true, and it drops the counter and
 * reports death when counter.IsEndDamege() is true. Results live only until the next Simulate,
 * Reset or OnRelease.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Table;

namespace Game.Battle
{
    // 행동의 결과: Simulate 가 대상마다 피해/회복량을 정하고(CombatCalculate), Apply 가 맞을 때마다 그 몫을 준다.
    public class ActionControl : IElement
    {
        public enum E_ResultKind
        {
            DAMAGE,
            HEAL,
            NONE,
        }

        public class Result
        {
            public E_ResultKind Kind;
            public bool IsCritical;
            public int Total;
            public int[] Values;
        }

        Dictionary<Actor, Result> m_results = new Dictionary<Actor, Result>();

        /// <summary>
        /// Heal skills give HEAL and buff or debuff-removal skills give NONE. Every other type
        /// counts as DAMAGE, including SKILL_REMOVE_BUFF and SKILL_ATTACK_PERCENT_DAMAGE.
        /// </summary>
        public static E_ResultKind GetKind(UnitSkill.SkillType type)
        {
            switch (type)
            {
                case UnitSkill.SkillType.SKILL_HEAL:
                case UnitSkill.SkillType.SKILL_REMOVE_DEBUFF_AND_HEAL:
                    return E_ResultKind.HEAL;
                case UnitSkill.SkillType.SKILL_BUFF:
                case UnitSkill.SkillType.SKILL_REMOVE_DEBUFF:
                    return E_ResultKind.NONE;
            }
            return E_ResultKind.DAMAGE;
        }

        public Result GetResult(Actor target)
        {
            Result result;
            // Null when the target was not part of the last Simulate call.
            return m_results.TryGetValue(target, out result) ? result : null;
        }

        public void Simulate(Action action, List<Actor> targets)
        {
            // Earlier results are dropped, so only the most recently simulated action can be
            // applied.
            m_results.Clear();
            HitState hitState = Parent.GetElement<HitState>();

            foreach (Actor target in targets)
            {
                Result result = new Result();
                result.Kind = GetKind(action.m_skill.skill_type);

                // NONE leaves Total at 0, so every share is 0 and only the option step has an
                // effect.
                if (result.Kind == E_ResultKind.DAMAGE)
                    result.Total = CalculateDamage(action, target, out result.IsCritical);
                else if (result.Kind == E_ResultKind.HEAL)
                    result.Total = CalculateHeal(action);

                HitCounter counter = hitState.GetCount(target);
                // A target with no counter, or with a count of zero, gets a single share.
                int count = counter == null ? 1 : Mathf.Max(1, counter.TotalCount);
                result.Values = new int[count];
                for (int i = 0; i < count; ++i)
                    result.Values[i] = result.Total / count;
                // The remainder goes to the last share so the shares add up to Total: 100 over 3
                // hits gives 33, 33 and 34.
                result.Values[count - 1] += result.Total % count;

                m_results[target] = result;
            }
        }

        public int CalculateDamage(Action action, Actor target, out bool isCritical)
        {
            PassiveSkill actorPassive = Parent.GetElement<PassiveSkill>();
            PassiveSkill targetPassive = target.GetElement<PassiveSkill>();
            bool isPercent = action.m_skill.skill_type == UnitSkill.SkillType.SKILL_ATTACK_PERCENT_DAMAGE;
            bool isNormal = action.m_skill.Index == Parent.UnitBase.Data.BasicSkillIndex;

            // Kept in long so the multiplications below cannot overflow before the final cast.
            // Example: base 500 minus defense 200, plus SkillDMG 50 and no fixed damage, gives
            // 350. Property 150 makes it 525, and a damage multiplier of 10000 and a skill
            // multiplier of 100 leave it at 525.
            long damage = CombatCalculate.GetDamage(Parent, target, action.SkillDMGRate, actorPassive, isPercent);
            // Percent-damage skills skip defense entirely.
            if (!isPercent)
                damage -= CombatCalculate.GetDefense(Parent, target, actorPassive, targetPassive);

            damage += (long)action.SkillDMG + CombatCalculate.GetFixedDamage(actorPassive, targetPassive);
            damage = damage * CombatCalculate.GetProperty(Parent, target) / 100;
            damage = damage * CombatCalculate.GetDamagedMul(Parent, target, actorPassive, targetPassive, isNormal) / 10000;
            if (!isNormal)
                damage = damage * CombatCalculate.GetSkillDamagedMul(actorPassive, targetPassive) / 100;

            // The critical rate is out of 10000: a rate of 2500 is a 25% chance.
            isCritical = Random.Range(0, 10000) < CombatCalculate.GetCriticalRate(Parent, target, actorPassive);
            // The multiplier is floored at 10000, so a critical never lowers damage; 525 at 15000
            // becomes 787 after integer division.
            if (isCritical)
                damage = damage * Mathf.Max(10000, CombatCalculate.GetCriticalMul(Parent, target, actorPassive)) / 10000;   // 1/100 % (15000: 150%)

            // Any damage result, even when defense exceeds the base, is raised to at least 1.
            if (damage < 1)
                damage = 1;
            return (int)damage;
        }

        public int CalculateHeal(Action action)
        {
            Status status = Parent.GetElement<Status>();
            // Attack 200, rate 150 and SkillDMG 20 give 320; the float result is truncated, and
            // negatives become 0.
            int heal = (int)(status.Attack * action.SkillDMGRate / 100.0f + action.SkillDMG);
            return heal < 0 ? 0 : heal;
        }

        /// 한 번 맞았다: 대상 모두에게 이번 몫을 준다.
        public void Apply(Action action, List<Actor> targets, IActionProcedure procedure)
        {
            // Iterates over a copy, so callbacks that change the target list during a hit do not
            // break the loop.
            foreach (Actor target in targets.ToArray())
                Apply_(action, target, procedure);
        }

        public void Apply_(Action action, Actor target, IActionProcedure procedure)
        {
            HitState hitState = Parent.GetElement<HitState>();
            HitCounter counter = hitState.GetCount(target);
            Result result = GetResult(target);
            // Targets with no hit counter or no simulated result are skipped without effect.
            if (counter == null || result == null)
                return;

            counter.Increase();
            // The index is CurIncreaseCount minus one, clamped to the shares, so hits past the
            // planned count reuse the last share.
            int index = Mathf.Clamp(counter.CurIncreaseCount() - 1, 0, result.Values.Length - 1);
            // Wrapped in a one-element array because the procedure callbacks take an array of
            // values.
            int[] value = { result.Values[index] };
            Status status = target.GetElement<Status>();

            switch (result.Kind)
            {
                case E_ResultKind.DAMAGE:
                    status.HP -= value[0];
                    if (result.IsCritical)
                        procedure.OnCritical(action, Parent, target, value);
                    else
                        procedure.OnHit(action, Parent, target, value);
                    // Lifesteal is based on this hit's share only, not on the total.
                    Vampiric(value[0]);
                    break;

                case E_ResultKind.HEAL:
                    status.HP += value[0];
                    procedure.OnHeal(action, Parent, target, value);
                    break;
            }

            // Buff or debuff removal runs only when counter.IsStartDamege() is true, not on every
            // hit.
            if (counter.IsStartDamege())
                ApplyOption(action, target);

            // When the hits end, the counter is removed. Death is reported only if HP is at or
            // below 0 and the target is not already in DEATH, so it is not reported twice.
            if (counter.IsEndDamege())
            {
                hitState.Remove(target);
                if (result.Kind == E_ResultKind.DAMAGE && status.HP <= 0.0f && target.ActorState != E_ActorState.DEATH)
                    procedure.OnDeath(action, Parent, target, value);
            }
        }

        void ApplyOption(Action action, Actor target)
        {
            SkillOption option = target.GetElement<SkillOption>();
            switch (action.m_skill.skill_type)
            {
                case UnitSkill.SkillType.SKILL_REMOVE_DEBUFF:
                case UnitSkill.SkillType.SKILL_REMOVE_DEBUFF_AND_HEAL:
                    option.RemoveDebuff();
                    break;
                case UnitSkill.SkillType.SKILL_REMOVE_BUFF:
                    option.RemoveBuff();
                    break;
            }
        }

        void Vampiric(int damage)
        {
            int rate;
            PassiveSkill passive = Parent.GetElement<PassiveSkill>();
            if (passive.GetPassiveSkill(LeaderSkill.SkillEffectType.ATTACK_VAMPIRIC_RATE, out rate))
            {
                Status status = Parent.GetElement<Status>();
                // With a rate of 10, 200 damage heals the attacker 20; float division keeps
                // fractions.
                status.HP += damage * rate / 100.0f;
            }
        }

        public void Reset()
        {
            m_results.Clear();
        }

        public override void OnRelease()
        {
            m_results.Clear();
        }
    }
}

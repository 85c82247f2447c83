/*
 * Picks the actors a skill hits and where the caster moves to perform it. GetBaseTarget chooses
 * the side from the skill type and takes one lead target: the helper's pick for friendly skills,
 * otherwise the handler's chosen target if it is alive. It then fills up to hit_count with random
 * living actors. GetTargetPosition returns each target's center and a move point. For allies the
 * move point is the targets' average position; for enemies it is ATTACK_DISTANCE in front of the
 * first one.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Table;

namespace Game.Battle
{
    // 스킬 종류에 맞는 대상 고르기(공격은 상대, 회복/버프는 아군)와 그 연출 위치.
    public class TargetControl : IElement
    {
        public const float ATTACK_DISTANCE = 150.0f;

        CombatTarget m_combatTarget = new CombatTarget();

        /// <summary>
        /// Heal, buff and debuff-removal types target the caster's own side. Every other type
        /// targets the opposing side.
        /// </summary>
        public static bool IsFriendlySkill(UnitSkill.SkillType type)
        {
            switch (type)
            {
                case UnitSkill.SkillType.SKILL_HEAL:
                case UnitSkill.SkillType.SKILL_BUFF:
                case UnitSkill.SkillType.SKILL_REMOVE_DEBUFF:
                case UnitSkill.SkillType.SKILL_REMOVE_DEBUFF_AND_HEAL:
                    return true;
            }
            return false;
        }

        public List<Actor> GetBaseTarget(Actor actor, UnitSkill skillData, ActionSet set)
        {
            bool friendly = IsFriendlySkill(skillData.skill_type);
            Handler handler = friendly ? set.Handler : set.Target;
            // A hit count of 0 or less still selects one target.
            int count = Mathf.Max(1, skillData.hit_count);

            List<Actor> targets = new List<Actor>();
            List<Actor> lives = handler.GetLiveCollect<Actor>();
            // With no living actor on the chosen side, the list comes back empty.
            if (lives.Count == 0)
                return targets;

            Actor first = null;
            if (friendly)
            {
                // 회복은 HP 가 가장 적은 아군부터
                first = m_combatTarget.GetTarget(handler);
            }
            else
            {
                // 플레이어가 고른 대상이 살아 있으면 그쪽, 아니면 무작위
                Actor chosen = set.Handler.TargetActor;
                if (chosen != null && chosen.ActorState != E_ActorState.DEATH && lives.Contains(chosen))
                    first = chosen;
                else
                    first = m_combatTarget.GetRandomTarget(handler);
            }

            targets.Add(first);
            lives.Remove(first);
            // Each pick is removed from the pool, so it is not drawn again. Example: hit_count 3
            // with 5 alive gives the lead target plus 2 random others; with 2 alive, only 2
            // targets come back.
            while (targets.Count < count && lives.Count > 0)
            {
                int index = Random.Range(0, lives.Count);
                targets.Add(lives[index]);
                lives.RemoveAt(index);
            }
            return targets;
        }

        public TargetData GetTargetPosition(Action actionData, List<Actor> targetActors)
        {
            TargetData data = new TargetData();
            if (targetActors.Count == 0)
            {
                // With no targets, the caster stays at its own position and the target list stays
                // empty.
                data.movePosition = Parent.View.GetPosition();
                return data;
            }

            Vector3 sum = Vector3.zero;
            foreach (Actor target in targetActors)
            {
                data.targets.Add(target.View.GetCenterPosition());
                sum += target.View.GetPosition();
            }

            Vector3 center = sum / targetActors.Count;
            // The first target's side decides the mode for the whole list.
            if (targetActors[0].ActorType == Parent.ActorType)
            {
                data.movePosition = center;
            }
            else
            {
                // 상대의 바로 앞(상대가 바라보는 쪽)
                data.movePosition = new Vector3(center.x + targetActors[0].MoveDirection * ATTACK_DISTANCE, center.y, center.z);
            }
            return data;
        }
    }
}

/*
 * Collects leader-skill effect slots for an actor and answers how much of a given effect type
 * currently applies. Callers feed in state: the turn count, the living party count, and the HP
 * ratio that UpdatePassiveSkill reads from Status. GetPassiveSkill sums every matching slot whose
 * condition holds. Per-turn effects are scaled by the turn number, and party-blank effects by the
 * number of missing members. Status reads these values when it recomputes speed and when it
 * regenerates HP.
 */
using System.Collections.Generic;
using Game.Table;

namespace Game.Battle
{
    // 리더 스킬에서 온 패시브 효과들. 턴 경과, 남은 파티 수, HP 비율에 따라 값이 달라진다.
    public class PassiveSkill : IElement
    {
        public class PassiveSkillData
        {
            public Actor m_skillActor;
            public LeaderSkill m_leaderSkill;
            public LeaderSkill.SkillEffectType m_skillType;
            public SkillArea m_skillArea;
            public int m_value;

            public PassiveSkillData(Actor skillActor, LeaderSkill leaderSkill, int slot)
            {
                m_skillActor = skillActor;
                m_leaderSkill = leaderSkill;
                // Slot 1 takes the first set of effect columns. Any other number takes the second
                // set.
                if (slot == 1)
                {
                    m_skillType = leaderSkill.skill_type1;
                    m_skillArea = leaderSkill.area_type1;
                    m_value = leaderSkill.skill_value1;
                }
                else
                {
                    m_skillType = leaderSkill.skill_type2;
                    m_skillArea = leaderSkill.area_type2;
                    m_value = leaderSkill.skill_value2;
                }
            }
        }

        List<PassiveSkillData> m_passiveSkills = new List<PassiveSkillData>();
        int m_turn = 0;
        int m_partyCount = 0;
        /// <summary>
        /// Highest party count seen since Clear. Its difference from the current count is the
        /// number of missing members.
        /// </summary>
        int m_partyMax = 0;
        float m_hpRate = 1.0f;

        public void SetPassiveSkill(PassiveSkillData data)
        {
            // NONE effects are dropped when added, so lookups never match them.
            if (data == null || data.m_skillType == LeaderSkill.SkillEffectType.NONE)
                return;
            m_passiveSkills.Add(data);
        }

        public void Clear()
        {
            m_passiveSkills.Clear();
            m_turn = 0;
            m_partyCount = 0;
            m_partyMax = 0;
            m_hpRate = 1.0f;
        }

        public void SetPassiveTurn(int turn)
        {
            m_turn = turn;
        }

        public void SetPassiveOurTeam(int count)
        {
            m_partyCount = count;
            if (count > m_partyMax)
                m_partyMax = count;
        }

        /// 조건부(HP 비율) 효과를 위해 지금의 HP 비율을 기록한다.
        public void UpdatePassiveSkill()
        {
            Status status = Parent.GetElement<Status>();
            // A zero maximum is skipped, in which case the last recorded ratio stays. That ratio
            // starts at 1.
            if (status != null && status.HPMax > 0.0f)
                m_hpRate = status.HP / status.HPMax;
        }

        /// <summary>
        /// Adds up the values of every slot of this type that passes GetValue. It returns false
        /// with 0 when none apply, even if slots of the type exist.
        /// </summary>
        public bool GetPassiveSkill(LeaderSkill.SkillEffectType type, out int value)
        {
            value = 0;
            bool found = false;
            foreach (var data in m_passiveSkills)
            {
                if (data.m_skillType != type)
                    continue;

                int v;
                if (!GetValue(data, out v))
                    continue;

                value += v;
                found = true;
            }
            return found;
        }

        /// <summary>
        /// Sums the single-type lookups over several types. It returns true if any of them
        /// contributed.
        /// </summary>
        public bool GetPassiveSkill(LeaderSkill.SkillEffectType[] types, out int value)
        {
            value = 0;
            bool found = false;
            foreach (var type in types)
            {
                int v;
                if (GetPassiveSkill(type, out v))
                {
                    value += v;
                    found = true;
                }
            }
            return found;
        }

        bool GetValue(PassiveSkillData data, out int value)
        {
            value = data.m_value;
            switch (data.m_skillType)
            {
                case LeaderSkill.SkillEffectType.ATTACK_DAMAGE_FIX_EVERY_TURN:
                case LeaderSkill.SkillEffectType.DEFENSE_FIX_EVERY_TURN:
                case LeaderSkill.SkillEffectType.SPEED_FIX_EVERY_TURN:
                case LeaderSkill.SkillEffectType.ATTACK_DAMAGE_RATE_EVERY_TURN:
                case LeaderSkill.SkillEffectType.DEFENSE_RATE_EVERY_TURN:
                case LeaderSkill.SkillEffectType.SPEED_RATE_EVERY_TURN:
                case LeaderSkill.SkillEffectType.ATTACK_SKILL_DAMAGE_RATE_EVERY_TURN:
                    // Example: value 5 at turn 3 gives 15. At turn 0 the product is 0, and the
                    // slot counts as not applying.
                    value = data.m_value * m_turn;
                    return value != 0;

                case LeaderSkill.SkillEffectType.ATTACK_PARTY_BLANK_RATE:
                case LeaderSkill.SkillEffectType.DEFENSE_PARTY_BLANK_RATE:
                    // Example: party max 5 with 3 present and value 10 gives 20. A full party
                    // gives 0, so the slot does not apply.
                    value = data.m_value * (m_partyMax - m_partyCount);
                    return value != 0;

                case LeaderSkill.SkillEffectType.HP_RATE_ATTACK:
                case LeaderSkill.SkillEffectType.HP_RATE_DEFENSE:
                case LeaderSkill.SkillEffectType.HP_RATE_SPEED:
                    // These keep their table value but apply only at or below 30% HP. The
                    // attack-and-defense type below uses 40%.
                    return m_hpRate <= 0.3f;

                case LeaderSkill.SkillEffectType.HP_RATE_ATTACK_DEFENSE:
                    return m_hpRate <= 0.4f;
            }
            // Every other effect type applies unconditionally with its table value, even when that
            // value is 0.
            return true;
        }
    }
}

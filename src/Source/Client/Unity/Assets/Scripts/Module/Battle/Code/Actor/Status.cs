/*
 * Computes an actor's battle stats from its unit's base values and holds its current HP.
 * UpdateStatus gathers flat additions and percent bonuses from active buffs, formation,
 * leader-skill passives, speed options and PvP shop buffs. It then applies (base + add) * (100 +
 * percent) / 100, with the difficulty multiplier on HP, attack and defense. It runs at creation
 * and from Buff changes, and it lowers HP if the new maximum is smaller. HP writes clamp to 0..max
 * and notify observers only on a real change, and RegenHp adds per-turn healing through that
 * setter.
 */
using UnityEngine;
using Game.Table;

namespace Game.Battle
{
    // 액터의 능력치: 유닛 기본치에 진형, 버프, 난이도, 패시브(속도), 스킬 옵션(속도)을 더해 계산한다.
    public class Status : IElement
    {
        float m_hp = 0.0f;
        /// <summary>
        /// Starts at 1, so the clamp in HP has a positive range before the first UpdateStatus.
        /// </summary>
        float m_hpMax = 1.0f;

        /// <summary>
        /// Multiplies HP, attack and defense, but not critical or speed.
        /// </summary>
        public float DifficultMulti = 1.0f;

        // PVP 상점 버프(%)의 합과 PVP 체력 배수(0 이면 배수 없음)
        public int SumPvPBuffAtk = 0;
        public int SumPvPBuffDef = 0;
        public int SumPvPBuffHP = 0;
        public int SumPvPBuffSpd = 0;
        public float PvPMulHPValue = 0.0f;

        public float Attack { get; private set; }
        public float Defense { get; private set; }
        public float Critical { get; private set; }
        public float CriticalDamage { get; private set; }
        public float TurnSpeed { get; private set; }

        public float HPMax
        {
            get { return m_hpMax; }
        }

        public float HP
        {
            get { return m_hp; }
            set
            {
                // Example: with max 500, a write of 520 stores 500. Writing the current value
                // returns early, so HPChanged fires only when HP actually moves.
                float hp = Mathf.Clamp(value, 0.0f, m_hpMax);
                if (hp == m_hp)
                    return;
                m_hp = hp;
                Parent.Observer.HPChanged();
            }
        }

        public Actor GetActor()
        {
            return Parent;
        }

        public Game.User.DraderexItem GetUnit()
        {
            return Parent.UnitBase;
        }

        public override void OnCreate()
        {
            UpdateStatus();
            // Set directly after the max is computed, so the actor starts at full HP without an
            // HPChanged notification.
            m_hp = m_hpMax;
        }

        public void UpdateStatus()
        {
            Game.User.DraderexItem unit = GetUnit();

            float hpAdd = 0, hpMul = 0, atkAdd = 0, atkMul = 0, defAdd = 0, defMul = 0;
            float criAdd = 0, criDmgAdd = 0, spdAdd = 0, spdMul = 0;

            Buff buff = Parent.GetElement<Buff>();
            if (buff != null)
            {
                buff.Foreach(data =>
                {
                    for (int i = 0; i < data.Data.Options.Length; ++i)
                    {
                        // Each option adds into a flat or a percent bucket according to its code.
                        // Options with other codes are ignored here.
                        float value = data.GetOptionValue01(i);
                        switch (data.Data.Options[i].Code)
                        {
                            case E_OptionCode.HELTH_ADD: hpAdd += value; break;
                            case E_OptionCode.HELTH_MUL: hpMul += value; break;
                            case E_OptionCode.DAMAGE_ADD: atkAdd += value; break;
                            case E_OptionCode.DAMAGE_MUL: atkMul += value; break;
                            case E_OptionCode.DEFENSE_ADD: defAdd += value; break;
                            case E_OptionCode.DEFENSE_MUL: defMul += value; break;
                            case E_OptionCode.CRITICAL_ADD: criAdd += value; break;
                            case E_OptionCode.CRITICAL_DAMAGE_ADD: criDmgAdd += value; break;
                            case E_OptionCode.TURNSPEED_ADD: spdAdd += value; break;
                            case E_OptionCode.TURNSPEED_MUL: spdMul += value; break;
                        }
                    }
                });
            }

            FormationInfluence formation = Parent.GetElement<FormationInfluence>();
            if (formation != null)
            {
                atkMul += formation.Attack / 100f;   // 진형 표의 값은 1/100 % (GUITeamSetting: FrontATK / 100 %)
                defMul += formation.Defense / 100f;
            }

            PassiveSkill passive = Parent.GetElement<PassiveSkill>();
            if (passive != null)
            {
                int value;
                // Passives only feed speed in this method. Fixed types add to the flat bucket, and
                // rate types add to the percent bucket.
                if (passive.GetPassiveSkill(new LeaderSkill.SkillEffectType[] {
                    LeaderSkill.SkillEffectType.SPEED_FIX, LeaderSkill.SkillEffectType.ALL_STATUS_FIX,
                    LeaderSkill.SkillEffectType.SPEED_FIX_EVERY_TURN }, out value))
                    spdAdd += value;
                if (passive.GetPassiveSkill(new LeaderSkill.SkillEffectType[] {
                    LeaderSkill.SkillEffectType.SPEED_RATE, LeaderSkill.SkillEffectType.ALL_STATUS_RATE,
                    LeaderSkill.SkillEffectType.SPEED_RATE_EVERY_TURN, LeaderSkill.SkillEffectType.HP_RATE_SPEED }, out value))
                    spdMul += value;
            }

            SkillOption option = Parent.GetElement<SkillOption>();
            if (option != null)
            {
                SkillOptionData up = option.GetSkillOption(SKILL_OPTION_TYPE.SPD_UP);
                // Speed up and speed down options shift the percent bucket by their values.
                if (up != null) spdMul += up.Value;
                SkillOptionData down = option.GetSkillOption(SKILL_OPTION_TYPE.SPD_DOWN);
                if (down != null) spdMul -= down.Value;
            }

            // PvP shop buffs are percent bonuses added to the same buckets as the others.
            hpMul += SumPvPBuffHP;
            atkMul += SumPvPBuffAtk;
            defMul += SumPvPBuffDef;
            spdMul += SumPvPBuffSpd;

            // Example: unit HP 1000, hpAdd 100, hpMul 20 and difficulty 1.5 give 1100 * 120 / 100
            // * 1.5 = 1980. The floor of 1 keeps max HP positive, and PvPMulHPValue then
            // multiplies it only when it is above zero.
            m_hpMax = Mathf.Max(1.0f, ((unit.HP + hpAdd) * (100 + hpMul) / 100) * DifficultMulti);
            if (PvPMulHPValue > 0.0f)
                m_hpMax *= PvPMulHPValue;
            Attack = Mathf.Max(0.0f, ((unit.Attack + atkAdd) * (100 + atkMul) / 100) * DifficultMulti);
            Defense = Mathf.Max(0.0f, ((unit.Defense + defAdd) * (100 + defMul) / 100) * DifficultMulti);
            // Critical values take flat additions only, with no percent, floor or difficulty.
            Critical = unit.Critical + criAdd;
            CriticalDamage = unit.CriticalDamage + criDmgAdd;
            // Speed ignores difficulty. A percent total below -100 would make it negative, so it
            // is floored at 0.
            TurnSpeed = Mathf.Max(0.0f, (unit.TurnSpeed + spdAdd) * (100 + spdMul) / 100);

            // Going through the HP setter notifies observers of the reduced HP. A raised max never
            // raises current HP here.
            if (m_hp > m_hpMax)
                HP = m_hpMax;
        }

        /// 턴마다 리더 스킬의 HP 재생(REGENERATE_RATE_EVERY_TURN)과 버프의 턴 회복을 더한다.
        public void RegenHp()
        {
            // A dead actor or an actor at zero HP does not regenerate.
            if (Parent.ActorState == E_ActorState.DEATH || m_hp <= 0.0f)
                return;

            float regen = 0.0f;
            int value;
            PassiveSkill passive = Parent.GetElement<PassiveSkill>();
            // Passive regeneration is a percent of max HP: value 5 with max 2000 adds 100.
            if (passive != null && passive.GetPassiveSkill(LeaderSkill.SkillEffectType.REGENERATE_RATE_EVERY_TURN, out value))
                regen += m_hpMax * value / 100.0f;

            Buff buff = Parent.GetElement<Buff>();
            if (buff != null)
            {
                buff.Foreach(data =>
                {
                    for (int i = 0; i < data.Data.Options.Length; ++i)
                    {
                        // The flat code adds its value as HP, and the rate code adds that percent
                        // of max HP.
                        if (data.Data.Options[i].Code == E_OptionCode.HPTURNRECOVERY_ADD)
                            regen += data.GetOptionValue01(i);
                        else if (data.Data.Options[i].Code == E_OptionCode.HPTURNRECOVERY_MUL)
                            regen += m_hpMax * data.GetOptionValue01(i) / 100.0f;
                    }
                });
            }

            // The total is applied once through the setter, so it is capped at max HP and notifies
            // once.
            if (regen > 0.0f)
                HP = m_hp + regen;
        }
    }
}

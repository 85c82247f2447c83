/*
 * Pairs one skill-option table row with the actor that cast it and a turn counter that starts from
 * the row's LifeTime. GetTurnDamage turns the row's value into a per-turn amount according to the
 * row's base value type.
 */
using Game.Table;

namespace Game.Battle
{
    // 액터에 걸린 스킬 옵션(상태 이상, 능력치 증감) 하나와 남은 턴.
    public class SkillOptionData
    {
        public Game.Table.SkillOption Data;
        public Actor Caster;
        public int Turn;

        public SkillOptionData(Game.Table.SkillOption data, Actor caster)
        {
            Data = data;
            Caster = caster;
            Turn = data.LifeTime;
        }

        public SKILL_OPTION_TYPE Type
        {
            get { return Data.Type; }
        }

        public int Value
        {
            get { return Data.Value; }
        }

        /// 턴마다 입는 피해(화상, 독, 출혈)의 양.
        public float GetTurnDamage(Actor target)
        {
            switch (Data.BaseValueType)
            {
                case SKILL_OPTION_BASE_VALUE.OFFENCE_ATK:
                    // A percent of the caster's current attack: attack 200 with value 10 gives 20.
                    // With no caster recorded, it gives 0. The max-HP base uses the target's max
                    // HP instead, and any other base returns the raw value.
                    return Caster == null ? 0.0f : Caster.GetElement<Status>().Attack * Data.Value / 100.0f;
                case SKILL_OPTION_BASE_VALUE.DEFFENCE_MAXHP:
                    return target.GetElement<Status>().HPMax * Data.Value / 100.0f;
                default:
                    return Data.Value;
            }
        }
    }
}

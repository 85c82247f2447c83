/*
 * Defines the Action table row: animation, effect and sound settings parsed from the table, plus
 * skill-derived values filled in later by SetActionData from a UnitSkill. Parse fills only the
 * presentation columns. ActionType, hit_count and the damage values stay at their defaults until
 * SetActionData runs, and IsNormalAttack depends on them.
 */
using System;
using System.Text;
using Share;

namespace Game
{
    namespace Table
    {
        public class Action : ITableItem
        {
            public const int ACTION_MAX = 3;
            public const int VALUE_MAX = 8;
            public const int HIT_SOUND_MAX = 2;
            public const int ATTACK_SOUND_MAX = 3;

            public int Index;
            public string Identifier = System.String.Empty;
            public E_AttackMotion Motion;
            public string ReadyAnimation = string.Empty;
            public string ActionAnimation = string.Empty;

            public E_EffectPlayType effectPlayType;
            public E_EffectPivotType effectPivotType;
            public int ActionType;
            public int ActionProjectileValue;
            public string BaseEffectPath;
            public string BaseEffectName;

            public string[] AttackSound;
            public string HitSound;

            public float SkillDMG;
            public float SkillDMGRate;

            public int hit_count;

            public UnitSkill m_skill;

            /// <summary>
            /// True when ActionType is 0, which is also its value before SetActionData is called.
            /// </summary>
            public bool IsNormalAttack()
            {
                return ActionType == 0;
            }

            /// <summary>
            /// Copies the type, hit count and damage values from the skill and keeps a reference to
            /// it in m_skill.
            /// </summary>
            public void SetActionData(UnitSkill skill)
            {
                ActionType = (int)skill.skill_type;
                hit_count = skill.hit_count;
                SkillDMG = skill.damage_fixed;
                SkillDMGRate = skill.damage_rate;
                m_skill = skill;
            }

            public override long GetKey(IKeyGenerator generator)
            {
                return generator.Generate(Index);
            }

            public static ITableItem Parse(int line, ITableReader reader)
            {
                int column = 0;

                Action data = new Action();

                data.Index = reader.GetInt(line, column++);
                data.Motion = reader.GetEnum<E_AttackMotion>(line, column++);
                data.effectPlayType = reader.GetEnum<E_EffectPlayType>(line, column++);
                data.effectPivotType = reader.GetEnum<E_EffectPivotType>(line, column++);
                data.ActionProjectileValue = reader.GetInt(line, column++);
                data.ReadyAnimation = reader.GetString(line, column++);
                data.ActionAnimation = reader.GetString(line, column++);
                // One column between ActionAnimation and BaseEffectPath is stepped over without
                // being stored.
                column++;
                data.BaseEffectPath = reader.GetString(line, column++);
                data.BaseEffectName = reader.GetString(line, column++);

                // Reads exactly ATTACK_SOUND_MAX (3) consecutive columns, so HitSound always comes
                // three columns after BaseEffectName.
                data.AttackSound = new string[ATTACK_SOUND_MAX];
                for (int count = 0; count < ATTACK_SOUND_MAX; count++)
                {
                    data.AttackSound[count] = reader.GetString(line, column++);
                }

                data.HitSound = reader.GetString(line, column++);

                return data;
            }
        }
    }
}

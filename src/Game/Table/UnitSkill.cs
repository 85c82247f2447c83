/*
 * Describes one level of a unit skill: name and description strings, its kind, action, duration,
 * hit count, fixed and rate damage, and icon and effect assets. Parse reads 14 columns in order.
 * GetKey combines Index and Level, so each level of one skill is its own row.
 */
namespace Game.Table
{
    /// <summary>
    /// 유닛 스킬 (스킬 번호, 스킬 레벨).
    /// </summary>
    public class UnitSkill : ITableItem
    {
        /// <summary>
        /// Parse casts the stored integer to this enum, so declaration order is the encoding, from
        /// SKILL_ATTACK at 0 to SKILL_ATTACK_PERCENT_DAMAGE at 7.
        /// </summary>
        public enum SkillType
        {
            SKILL_ATTACK,
            SKILL_HEAL,
            SKILL_BUFF,
            SKILL_DEBUFF,
            SKILL_REMOVE_BUFF,
            SKILL_REMOVE_DEBUFF,
            SKILL_REMOVE_DEBUFF_AND_HEAL,
            SKILL_ATTACK_PERCENT_DAMAGE,
        }

        public int Index;
        public int Level;
        public int NameStringIndex;
        public int DescStringIndex;
        public SkillType skill_type;
        public int ActionIndex;
        public int TurnCount;
        public int hit_count;
        public float damage_fixed;
        public float damage_rate;
        public string SkillIcon = string.Empty;
        public string LeaderSkillIconPath = string.Empty;
        public string BaseEffectPath = string.Empty;
        public string BaseEffectName = string.Empty;

        public override long GetKey(IKeyGenerator generator)
        {
            // With TwoKey, skill 1001 at level 3 becomes (1001 << 32) | 3, so looking up a skill
            // needs both numbers.
            return generator.Generate(this.Index, this.Level);
        }

        public static ITableItem Parse(int line, ITableReader reader)
        {
            int column = 0;
            var result = new UnitSkill();
            result.Index = reader.GetInt(line, column++);
            result.Level = reader.GetInt(line, column++);
            result.NameStringIndex = reader.GetInt(line, column++);
            result.DescStringIndex = reader.GetInt(line, column++);
            result.skill_type = (SkillType)reader.GetInt(line, column++);
            result.ActionIndex = reader.GetInt(line, column++);
            result.TurnCount = reader.GetInt(line, column++);
            result.hit_count = reader.GetInt(line, column++);
            // The damage values are read with GetFloat from columns 8 and 9, unlike the integer
            // columns around them.
            result.damage_fixed = reader.GetFloat(line, column++);
            result.damage_rate = reader.GetFloat(line, column++);
            result.SkillIcon = reader.GetString(line, column++);
            result.LeaderSkillIconPath = reader.GetString(line, column++);
            result.BaseEffectPath = reader.GetString(line, column++);
            result.BaseEffectName = reader.GetString(line, column++);
            return result;
        }
    }
}

/*
 * Describes one unit kind: its classification, its base stats and per-level growth, SP, skills,
 * selling and disassembly data, and its face and asset paths. Parse reads 37 columns in a fixed
 * order, with the two skill slots at 26–27 and Cost last at column 36. The stat methods combine
 * the base and grow fields for any level. LevelGroup links the unit to UnitLevel rows and EvGrade
 * to UnitLevelLimit rows. GetKey keys the row by Index.
 */
namespace Game.Table
{
    /// <summary>
    /// 드라덱스(유닛) 한 종. 능력치는 1레벨 값과 레벨마다 오르는 값으로 정한다.
    /// </summary>
    public class Unit : ITableItem
    {
        /// <summary>
        /// Parse casts the stored integer straight to this enum: 0 is MONSTER and 1 is BOSS.
        /// </summary>
        public enum EEnemyType
        {
            MONSTER,
            BOSS
        }

        /// <summary>
        /// Fixes the SkillIndex length and the number of skill columns that Parse reads.
        /// </summary>
        private const int SKILL_MAX = 2;

        public int Index;
        public int Type;
        public int NameStringIndex;
        public int DescStringIndex;
        public E_UnitProperty UnitProperty;
        public E_UnitType UnitType;
        public E_DraderexGrade EvGrade;
        public int TabIndex;
        public int MaxLevel;
        /// <summary>
        /// Matches the first half of UnitLevel's two-part key.
        /// </summary>
        public int LevelGroup;
        public int BaseHP;
        public int BaseAttack;
        public int BaseDefense;
        public int BaseCritical;
        public int BaseCriticalDamage;
        public int BaseTurnSpeed;
        public int GrowHP;
        public int GrowAttack;
        public int GrowDefense;
        public int GrowCritical;
        public int GrowCriticalDamage;
        public int GrowTurnSpeed;
        public int SPMax;
        public int SPAddValue;
        public int GuardDefenseIncrease;
        public int BasicSkillIndex;
        public int[] SkillIndex = new int[SKILL_MAX];
        public int LeaderSkillIndex;
        public int PowerUp;
        public int SellMoney;
        public int DisassembleGroup;
        public bool TeamsetAble;
        public string FaceName = string.Empty;
        public string UnitPath = string.Empty;
        public EEnemyType EnemyType;

        // 레벨마다 오르는 능력치
        public int LevelPerHP { get { return GrowHP; } }
        /// <summary>
        /// These properties are read-only aliases of the Grow fields and return exactly the same
        /// values.
        /// </summary>
        public int LevelPerAttack { get { return GrowAttack; } }
        public int LevelPerDefense { get { return GrowDefense; } }
        public int LevelPerTurnSpeed { get { return GrowTurnSpeed; } }
        /// <summary>
        /// A plain field declared among the properties, but it is read last, from column 36.
        /// </summary>
        public int Cost;

        /// <summary>
        /// Each stat is the base value plus the growth times (level − 1). For example, BaseHP 500
        /// and GrowHP 30 give 770 HP at level 10 and 500 at level 1.
        /// </summary>
        public int HP(int level) { return BaseHP + GrowHP * levelUp(level); }
        public int Attack(int level) { return BaseAttack + GrowAttack * levelUp(level); }
        public int Defense(int level) { return BaseDefense + GrowDefense * levelUp(level); }
        public int Critical(int level) { return BaseCritical + GrowCritical * levelUp(level); }
        public int CriticalDamage(int level) { return BaseCriticalDamage + GrowCriticalDamage * levelUp(level); }
        public int TurnSpeed(int level) { return BaseTurnSpeed + GrowTurnSpeed * levelUp(level); }

        private static int levelUp(int level)
        {
            // Any level of 1 or below adds no growth, so level 0 or a negative level yields the
            // bare base stats. Nothing here caps the level at MaxLevel.
            return level > 1 ? level - 1 : 0;
        }

        public override long GetKey(IKeyGenerator generator)
        {
            return generator.Generate(this.Index);
        }

        public static ITableItem Parse(int line, ITableReader reader)
        {
            int column = 0;
            var result = new Unit();
            result.Index = reader.GetInt(line, column++);
            result.Type = reader.GetInt(line, column++);
            result.NameStringIndex = reader.GetInt(line, column++);
            result.DescStringIndex = reader.GetInt(line, column++);
            result.UnitProperty = (E_UnitProperty)reader.GetInt(line, column++);
            result.UnitType = (E_UnitType)reader.GetInt(line, column++);
            result.EvGrade = (E_DraderexGrade)reader.GetInt(line, column++);
            result.TabIndex = reader.GetInt(line, column++);
            result.MaxLevel = reader.GetInt(line, column++);
            result.LevelGroup = reader.GetInt(line, column++);
            result.BaseHP = reader.GetInt(line, column++);
            result.BaseAttack = reader.GetInt(line, column++);
            result.BaseDefense = reader.GetInt(line, column++);
            result.BaseCritical = reader.GetInt(line, column++);
            result.BaseCriticalDamage = reader.GetInt(line, column++);
            result.BaseTurnSpeed = reader.GetInt(line, column++);
            result.GrowHP = reader.GetInt(line, column++);
            result.GrowAttack = reader.GetInt(line, column++);
            result.GrowDefense = reader.GetInt(line, column++);
            result.GrowCritical = reader.GetInt(line, column++);
            result.GrowCriticalDamage = reader.GetInt(line, column++);
            result.GrowTurnSpeed = reader.GetInt(line, column++);
            result.SPMax = reader.GetInt(line, column++);
            result.SPAddValue = reader.GetInt(line, column++);
            result.GuardDefenseIncrease = reader.GetInt(line, column++);
            result.BasicSkillIndex = reader.GetInt(line, column++);
            // The two skill indices come from columns 26 and 27.
            for (int i = 0; i < SKILL_MAX; ++i)
            {
                result.SkillIndex[i] = reader.GetInt(line, column++);
            }
            result.LeaderSkillIndex = reader.GetInt(line, column++);
            result.PowerUp = reader.GetInt(line, column++);
            result.SellMoney = reader.GetInt(line, column++);
            result.DisassembleGroup = reader.GetInt(line, column++);
            // GetBool decides how the cell text becomes true or false.
            result.TeamsetAble = reader.GetBool(line, column++);
            result.FaceName = reader.GetString(line, column++);
            result.UnitPath = reader.GetString(line, column++);
            result.EnemyType = (EEnemyType)reader.GetInt(line, column++);
            // Cost is the 37th column, so inserting a column anywhere earlier moves it.
            result.Cost = reader.GetInt(line, column++);
            return result;
        }
    }
}

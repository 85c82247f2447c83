/*
 * Represents one owned unit instance: it pairs the unit's table row and level row with
 * per-instance level, experience, strengthen state, skill levels and affection (love point)
 * bonuses. Generate builds an instance from table lookups, and its network overload copies
 * server-side extension data onto it before calling UpdateLovePointValue to fill the favor stat
 * bonuses. The stat getters add those favor bonuses to the unit table's per-level values. The
 * skill getters look up skill rows by ID and level. Data must be set before any stat, skill or
 * IItem override is read, because each of them reads it directly.
 */
using UnityEngine;

namespace Game.User
{
	public class DraderexItem : IItem
	{
        private int m_level = 0;
        private int m_experience = 0;
        private int m_strengthenLevel = 0;
        private float m_strengthenAccumulateRate = 0f;

        private Table.Unit m_draderexData = null;
		public Table.Unit Data { get { return m_draderexData; } set { m_draderexData = value; } }

		private Table.UnitLevel m_levelData = null;
		public Table.UnitLevel LevelData { get { return m_levelData; } set { m_levelData = value; } }

        /// <summary>
        /// Key into the Table.Love rows; UpdateLovePointValue copies that row's stats into the four
        /// favor fields below, which stay 0 while the key is 0.
        /// </summary>
        private int m_lovepoint = 0;
        private int m_favorHp = 0;
		private int m_favorAttack = 0;
		private int m_favorDefence = 0;
		private float m_favorSpeed = 0;

        private int m_powerUp = 0;
        /// <summary>
        /// Generate fills both this and m_strengthenLevel from the same server value; it scales
        /// MaxLevel and LovePointMax.
        /// </summary>
        public int PowerUp
        {
            get { return m_powerUp; }
            set { m_powerUp = value; }
        }
        #region [Skill]
        // 스킬 인덱스
        public int LeaderSkillID
        {
            get { return m_draderexData.LeaderSkillIndex; }
        }
        public int Skill1ID
        {
            // An empty SkillIndex array yields 0, which Skill1 treats as no skill and answers with
            // null.
            get { return m_draderexData.SkillIndex.Length > 0 ? m_draderexData.SkillIndex[0] : 0;  }
        }
        public int Skill2ID
        {
            get { return m_draderexData.SkillIndex.Length > 1 ? m_draderexData.SkillIndex[1] : 0;  }
        }

        // 스킬 레벨
        private int m_leaderSkillLevel = 0;
        public int LeaderSkillLevel
        {
            get { return m_leaderSkillLevel; }
            set { m_leaderSkillLevel = value; }
        }
        private int m_skill1Level = 0;
        public int Skill1Level
        {
            get { return m_skill1Level; }
            set { m_skill1Level = value; }
        }
        private int m_skill2Level = 0;
        public int Skill2Level
        {
            get { return m_skill2Level; }
            set { m_skill2Level = value; }
        }

        // 스킬
        public Table.LeaderSkill LeaderSkill
        {
            get
            {
                if (LeaderSkillID == 0) return null;

                // When no row exists for the stored skill level, the level-0 row is used instead,
                // so a leader skill level of 5 with no level-5 row returns the level-0 row.
                if (Table.Manager.ContainsKey<Table.LeaderSkill>(LeaderSkillID, m_leaderSkillLevel) == false)
                {
                    return Table.Manager.Get<Table.LeaderSkill>(LeaderSkillID, 0);
                }
                return Table.Manager.Get<Table.LeaderSkill>(LeaderSkillID, m_leaderSkillLevel);
            }
        }
        public Table.UnitSkill Skill1
        {
            get
            {
                if (Skill1ID == 0)
                    return null;

                // Same fallback as LeaderSkill: a missing (ID, level) row falls back to level 0.
                if (Table.Manager.ContainsKey<Table.UnitSkill>(Skill1ID, m_skill1Level) == false)
				{
					return Table.Manager.Get<Table.UnitSkill>(Skill1ID, 0);
                }
                return Table.Manager.Get<Table.UnitSkill>(Skill1ID, m_skill1Level);
            }
        }
        public Table.UnitSkill Skill2
        {
            get
            {
                if (Skill2ID == 0) return null;
                // Skill2 follows the same rules, keyed on the second SkillIndex entry.
                if (Table.Manager.ContainsKey<Table.UnitSkill>(Skill2ID, m_skill2Level) == false)
                {
                    return Table.Manager.Get<Table.UnitSkill>(Skill2ID, 0);
                }
                return Table.Manager.Get<Table.UnitSkill>(Skill2ID, m_skill2Level);
            }
        }

        // 스킬 정보
        public string LeaderSkillDesc
        {
            get 
            {
                // 리더 스킬
                return DraderexItem.GetPassiveSkillString(LeaderSkill);
            }
        }
        #endregion
        

        #region Common Functions
        public static string GetPassiveSkillString(Table.LeaderSkill leaderSkill)
        {
            // Each skill value is passed twice as an absolute value, once divided by 100 and once
            // raw, so a skill_value1 of -250 supplies 2.5 and 250 to the description format.
            return GameText.GetText(leaderSkill.DescStringIndex,
                Mathf.Abs(leaderSkill.skill_value1) / 100f,
                Mathf.Abs(leaderSkill.skill_value1),
                Mathf.Abs(leaderSkill.skill_value2) / 100f,
                Mathf.Abs(leaderSkill.skill_value2));
        }
        #endregion


        #region Net Functiolns
        public void UpdateLovePointValue()
		{
			// A zero love point, or a missing Love row, returns early and leaves the favor bonuses
			// at their current values.
			if (m_lovepoint == 0)
				return;
	
			Table.Love loveData = Table.Manager.Get<Table.Love>(m_lovepoint);
			if (loveData == null)
				return; 
				
			int att = loveData.Attack;
			int hp = loveData.Hp;
			int def = loveData.Defence;
			// The row's Speed is an int; it is widened to float for m_favorSpeed.
			int spd = loveData.Speed;
			
			m_favorAttack = att;
			m_favorHp = hp;
			m_favorDefence = def;
			m_favorSpeed = spd;
		}
        public static DraderexItem Generate(int index, int level, Network.Process.ItemData extData)
        {
            // With no extension data the unit gets power-up and skill levels of 0, zero experience
            // and no love point.
            if (extData == null)
            {
                return Generate(index, level, 0, 0, 0, 0);
            }
			
			// Extension data of any other item type returns null without logging.
			if( extData is Network.Process.DraderexItemData == false )
				return null;
			
			Network.Process.DraderexItemData digiExt = extData as Network.Process.DraderexItemData;
            DraderexItem draderexItem = Generate(index, level, digiExt.PowerUp,
				                               digiExt.LeaderSkillLevel, digiExt.Skill1Level, digiExt.Skill2Level);

            // The inner Generate already logs which table lookup failed; this adds the index
            // again.
            if (draderexItem == null)
            {
                Debug.LogError("DraderexItem is NULL Index = " + index);
                return null;
            }

            // These values are set after the inner Generate because it resets experience to 0.
            draderexItem.Experience = digiExt.Exp;
            draderexItem.m_strengthenLevel = digiExt.PowerUp;
            draderexItem.m_strengthenAccumulateRate = digiExt.StrengthenExp;
            draderexItem.m_maxGrade = digiExt.MaxGrade;
			// The love point has to be stored before UpdateLovePointValue, which reads it.
			draderexItem.m_lovepoint = digiExt.LovePoint;
			draderexItem.UpdateLovePointValue();            
            return draderexItem;
        }
        #endregion

		public int MaxLevel
		{
			get
			{
				int maxLevel = Data.MaxLevel;
				// Each power-up adds a game constant to the table cap, so if that constant were 5,
				// a unit with a table MaxLevel of 50 and PowerUp 2 would cap at 60.
				maxLevel += PowerUp * GameInt.GetInt(73);
				return maxLevel;
			}
		}

		public int LovePointMax
		{
			get
			{
				// Built the same way as MaxLevel, from a base constant plus a per-power-up
				// constant, with no per-unit table value.
				int maxLovepoint = GameInt.GetInt(75);
				maxLovepoint += PowerUp * GameInt.GetInt(74);
				return maxLovepoint;
			}
		}

        public static DraderexItem Generate(int index, int level, int powerUp, int leaderSkillLevel, int skill1Level, int skill2Level)
        {
            // Both lookups must succeed; the level row is keyed by the unit's LevelGroup and the
            // level, so units sharing a group share level rows.
            Table.Unit unitData = Table.Manager.Get<Table.Unit>(index);

            if (unitData == null)
            {
                Debug.LogError("NULL UnitData. index = " + index);
                return null;
            }

            Table.UnitLevel levelData = Table.Manager.Get<Table.UnitLevel>(unitData.LevelGroup, level);

            if (levelData == null)
            {
                Debug.LogError("NULL Level. index = " + index + "Level = " + level);
                return null;
            }

            DraderexItem draderexItem = new DraderexItem();
            
            draderexItem.m_type = Share.E_Type.DRADEREX;
            
            draderexItem.m_level = level;
            draderexItem.m_experience = 0;
            
            draderexItem.m_draderexData = unitData;
            draderexItem.m_levelData = levelData;
            
            // Strengthen level, experience, love point and favor bonuses are left at their
            // defaults here; only the network overload fills them.
            draderexItem.m_powerUp = powerUp;
            draderexItem.m_leaderSkillLevel = leaderSkillLevel;
            draderexItem.m_skill1Level = skill1Level;
            draderexItem.m_skill2Level = skill2Level;
            return draderexItem;
        }
        /// <summary>
        /// Follows the Evolution chain through Evol_Index until a unit has no evolution row or its
        /// target unit is missing, then returns that last unit's EvGrade. For a chain A to B to C,
        /// where C has no evolution row, it returns C's grade.
        /// </summary>
        public static E_DraderexGrade GetExceedMaxGrade(Table.Unit data)
        {
            Table.Evolution evolutionData = Table.Manager.Get<Table.Evolution>(data.Index);
            if (evolutionData == null) return data.EvGrade;

            Table.Unit draderexEvolutionData = Table.Manager.Get<Table.Unit>(evolutionData.Evol_Index);
            if (draderexEvolutionData == null) return data.EvGrade;

            return GetExceedMaxGrade(draderexEvolutionData);
        }
		#region Property

		public int Level
		{
			get { return m_level; }
			set { m_level = value; }
		}

		public int Experience
		{
			get { return m_experience; }
			set { m_experience = value; }
		}

        public int StrengthenLevel
        {
            get { return m_strengthenLevel; }
            set { m_strengthenLevel = value; }
        }

        public float StrengthenAccumulateRate
        {
            get { return m_strengthenAccumulateRate; }
            set { m_strengthenAccumulateRate = value; }
        }

		/// <summary>
		/// New instances start as true; neither Generate overload changes it.
		/// </summary>
		private bool m_isMaxLevelRewarded = true;
		public bool IsMaxlevelRewarded
		{
			get { return m_isMaxLevelRewarded; }
			set { m_isMaxLevelRewarded = value; }
		}

		public int LovePoint
		{
			get { return m_lovepoint; }
			set { m_lovepoint = value; }
		}
		
		public int HP
		{
			get { 
                // The table curve is evaluated at the current Level, and the affection bonus is
                // added on top.
                int hp = m_draderexData.HP(Level) + FavorHp;
                return hp;
            }
		}
		public int FavorHp
		{
			get { return m_favorHp; }
			set { m_favorHp = value; }
		}

		public int Attack
		{
			get { 
                int attack = m_draderexData.Attack(Level) + FavorAttack;
                return attack;
            }
		}
		public int FavorAttack
		{
			get { return m_favorAttack; }
			set { m_favorAttack = value; }
		}

		public int Defense
		{
			get { 
                int defence = m_draderexData.Defense(Level) + FavorDefence;
                return defence;
            }
		}
		public int FavorDefence
		{
			get { return m_favorDefence; }
			set { m_favorDefence = value; }
		}

		public int Critical
		{
			// Critical and CriticalDamage come only from the table curve; no affection bonus
			// applies to them.
			get { return m_draderexData.Critical(Level); }
		}

		public int CriticalDamage
		{
			get { return m_draderexData.CriticalDamage(Level); }
		}

		public float SPMax
		{
			get { return m_draderexData.SPMax; }
		}

		public float SPAddValue
		{
			get { return m_draderexData.SPAddValue; }
		}

		public float TurnSpeed
		{
			// Speed is the one float stat; FavorSpeed holds the Love row's integer speed.
			get { return m_draderexData.TurnSpeed(Level) + FavorSpeed; }
		}
		public float FavorSpeed
		{
			get { return m_favorSpeed; }
			set { m_favorSpeed = value; }
		}

		public int AggroPoint
		{
			get { return 0; }
		}

		public float GuardDefenseIncrease
		{
			get { return m_draderexData.GuardDefenseIncrease; }
		}
		#endregion

		#region Inherited Functions
		public void UpdateOptions()
		{
		}


		#endregion

		#region IItem override
		/// <summary>
		/// All four IItem overrides read straight from Data, so they require an instance built by
		/// Generate or with Data assigned.
		/// </summary>
		public override int Index()
		{
			return m_draderexData.Index;
		}

		public override int GetNameStringIndex()
		{
			return m_draderexData.NameStringIndex;
		}

		public override int GetDescStringIndex()
		{
			return m_draderexData.DescStringIndex;
		}

		public override int GetSellMoney()
		{
			return m_draderexData.SellMoney;
		}
		#endregion
	}
}

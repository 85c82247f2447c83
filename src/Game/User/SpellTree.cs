using Game.Lobby;
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Table;

namespace Game.User
{
    /// <summary>
    /// 스펠 관리자.
    /// </summary>
    public class SpellTree : IContents
    {
        public const int INIT_SPELL_LEVEL = 1;		/// 기본적으로 오픈 되어 있는 스펠 레벨. [1 : 스펠 레벨 1]은 오픈

        
        /// <summary>
        /// One spell per type, holding the highest level applied so far. Later levels replace
        /// earlier ones.
        /// </summary>
        private Dictionary<E_SpellType, Table.Spell> m_spellTree = new Dictionary<E_SpellType, Table.Spell>();
		
        /// <summary>
        /// Level-1 spell per type, filled lazily by GetFirstSpell.
        /// </summary>
        private Dictionary<E_SpellType, Table.Spell> m_firstSpell = new Dictionary<E_SpellType, Table.Spell>();
		
        /// <summary>
        /// 가장 마지막에 적용한 레벨.
        /// </summary>
        private int m_updatedLevel = INIT_SPELL_LEVEL;


        public SpellTree() { }


        public override void OnRegist()
        {
        }


        public override void OnFixedUpdate()
        {
        }

        /// <summary>
        /// 열린 스펠 중에 spellType 타입의 스펠 정보를 뽑아 옴.
        /// 없으면 null.
        /// </summary>
        /// <param name="spellType"></param>
        /// <returns></returns>
        public Spell GetSpell(E_SpellType spellType)
        {
            if (!m_spellTree.ContainsKey(spellType))
                return null;


            return m_spellTree[spellType];
        }
		
		
		/// <summary>
		/// On a cache miss this scans every Spell row. If several level-1 rows share the type, the
		/// last one visited wins. A type with no level-1 row is never cached, so every call for it
		/// rescans.
		/// </summary>
		public Spell GetFirstSpell(E_SpellType spellType)
        {
            if (m_firstSpell.ContainsKey(spellType))
                return m_firstSpell[spellType];

			Spell firstSpell = null;
			
            int count = Table.Manager.Count<Spell>();

			System.Action<Spell> action = spellData =>
			{
                // 스펠 타입 체크.
                if (spellType != spellData.SpellType)
                    return;
				
				// 레벨 1인 스펠만 체크.
				if (spellData.SpellLevel != INIT_SPELL_LEVEL)
                    return;
				

                m_firstSpell[spellType] = spellData;
                firstSpell = spellData;
			};


            Manager.Foreach<Spell>(action);
			

            return firstSpell;
		}


        /// <summary>
        /// level 만큼 스펠 트리를 만든다
        /// </summary>
        public void UpdateSpellTree(int level)
        {
            // A level below the last applied one is ignored. Otherwise keys run from
            // m_updatedLevel to level inclusive. For example, 1 and 3 look up keys 1, 2 and 3.
            if (level < m_updatedLevel)
                return;

            // 기본은 스펠을 오픈 함.
            // 스펠 레벨 10에서 100개의 스펠이 열려 있다면...
            // 레벨 1~10까지의 스펠을 등록함.
            var findSpellForLevel = new System.Action<int>(spellLevel =>
            {
                // The Spell row is looked up by a key equal to the level. Missing rows are
                // skipped.
                var data = Manager.Get<Spell>(spellLevel);
                if (null == data)
                    return;


                AddOrApply(data.SpellType, data);
            });


            // 마지막 적용 레벨부터 현재 플레이어 레벨까지만 수정.
            var information = GetContents<Information>();
            for (int i = m_updatedLevel; i <= level; ++i)
                findSpellForLevel(i);
        }


        /// <summary>
        /// Overwrites an existing entry, so the most recently applied level wins for each type.
        /// </summary>
        private void AddOrApply(E_SpellType spellType, Table.Spell spellData)
        {
            if (m_spellTree.ContainsKey(spellType))
            {
                m_spellTree[spellType] = spellData;
            }
            else
            {
                m_spellTree.Add(spellType, spellData);
            }
        }
    }
}

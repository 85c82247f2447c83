/*
 * Describes one battle wave from a wave table record and fills the logic world with its enemies.
 * Create must be called before StartWave. StartWave spawns the monsters, starts the wave's
 * background music and then runs the directing step. The base directing step calls the world's
 * EndWaveDirecting right away; a subclass can override OnPlayDirecting to delay it.
 */
using UnityEngine;
using Table = Game.Table;

namespace Game.Battle
{
    public class Wave
    {
        public int WaveIndex
        {
            get { return m_waveIndex; }
            set { m_waveIndex = value; }
        }

        public Table.Wave Data
        {
            get { return m_wave; }
        }

        public LogicWorld World
        {
            get { return m_world; }
        }

        public void Create(LogicWorld stage, Table.Wave wave, int waveIndex)
        {
            m_world = stage;
            m_waveIndex = waveIndex;
            m_wave = wave;
        }

        public void StartWave()
        {
            SetMonster();

            LoadBGM();
         
            OnPlayDirecting(m_world.EndWaveDirecting);
        }

        public void EndWave()
        {
        }

        private void LoadBGM()
        {
            // A null or empty BGM path, or an asset that fails to load, leaves the music
            // untouched.
            if (m_wave.BGM == null)
                return;

            if (m_wave.BGM.Length == 0) 
                return;

            AudioClip audio = Game.IManager<AssetManager>.Instance.Load<AudioClip>(m_wave.BGM);

            if (null == audio)
                return;

            Game.IManager<Game.Sound.Manager>.Instance.PlayBackground(audio, true);
        }

        private void SetMonster()
        {
            for (int i = 0; i < Handler.MAX_ACTORS; ++i)
            {
                // Slots past the end of MonsterIndex stay empty. The level, skill and love arrays
                // are read at the same index, so each must be at least as long as MonsterIndex.
                if (i < this.Data.MonsterIndex.Length)
                {
                    // An index of 0 marks an empty slot.
                    if (this.Data.MonsterIndex[i] == 0)
                        continue;

                    var monster = Game.User.DraderexItem.Generate(this.Data.MonsterIndex[i], this.Data.MonsterLevel[i]
                        , 0, this.Data.MonsterLeaderSkillLevel[i], this.Data.MonsterSkill1Level[i], this.Data.MonsterSkill2Level[i]);
                    if (monster == null)
                    {
                        Debug.LogError("Null wave enemy. " + this.Data.MonsterIndex[i]);
                        continue;
                    }

                    // A nonzero love value names a Love table row whose stats are copied into the
                    // monster's favor fields. If the row is missing, those fields stay unchanged.
                    if( this.Data.MonsterLovePoint[i] != 0)
					{
						Game.Table.Love loveStat = Game.Table.Manager.Get<Game.Table.Love>(this.Data.MonsterLovePoint[i]);
						if(loveStat != null)
						{
							int attack = loveStat.Attack;
							int hp = loveStat.Hp;
							int defence = loveStat.Defence;
							int speed = loveStat.Speed;

							monster.FavorHp = hp;     
							monster.FavorAttack = attack;    
							monster.FavorDefence = defence; 
							monster.FavorSpeed = speed;
						}
					}

                    // Every monster is placed with the same TeamBatch record, looked up from the
                    // wave's Formation value, and with the wave's FormationLevel.
                    Game.Table.TeamBatch batchData = Game.Table.Manager.Get<Game.Table.TeamBatch>(this.Data.Formation);
                    World.FormationEnemy(i, monster, batchData, 1.0f, batchData.formationIndex, this.Data.FormationLevel);
                }
            }
            m_world.EndSetMonsters(this.Data.Formation);
        }

        protected virtual void OnPlayDirecting(System.Action endDirecting)
        {
            endDirecting();
        }

        protected virtual void OnSetMonsters()
        {
        }

        private int m_waveIndex;
        private Table.Wave m_wave;
        private LogicWorld m_world;
    }
}

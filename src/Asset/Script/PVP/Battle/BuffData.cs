/*
 * Holds one buff's table row together with its active flag, remaining turns and level. It scales
 * the row's option values by level, and Decrease counts the turns down and reports when the buff
 * expires.
 */
namespace Game.Battle
{
    public class BuffData
    {
        private Game.Table.Buff m_data;

        private bool m_active;

        private int m_turn;

        private int m_level;

        public BuffData()
        {
        }

        public Game.Table.Buff Data
        {
            get
            {
                return m_data;
            }
            set
            {
                m_data = value;
            }
        }

        public bool IsActive
        {
            get
            {
                return m_active;
            }
            set
            {
                m_active = value;
            }
        }

        public int Turn
        {
            get
            {
                return m_turn;
            }
            set
            {
                m_turn = value;
            }
        }

        public int Level
        {
            get
            {
                return m_level;
            }
            set
            {
                m_level = value;
            }
        }

        /// <summary>
        /// Scales linearly by level as base * (1 + LevelAddition * level); for example, Value01 10
        /// with LevelAddition 0.1 at level 3 gives 10 + 10*0.1*3 = 13, and level 0 returns the base
        /// value. Data must be set first, and offset must be a valid Options index.
        /// </summary>
        public float GetOptionValue01(int offset)
        {
            float a = m_data.Options[offset].Value01;
            return a + a * m_data.LevelAddition * m_level;
        }

        public float GetOptionValue02(int offset)
        {
            float a = m_data.Options[offset].Value02;
            return a + a * m_data.LevelAddition * m_level;
        }

        /// <summary>
        /// Returns true once turns reach zero or below, so a buff set to 1 turn expires on its
        /// first call, and further calls keep counting below zero.
        /// </summary>
        public bool Decrease()
        {
            m_turn--;
            if (m_turn <= 0)
            {
                return true;
            }
            return false;
        }
    }
}

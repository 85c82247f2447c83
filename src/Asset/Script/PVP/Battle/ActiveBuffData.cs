/*
 * Pairs a buff table entry with a counter object. Data can be replaced at any time, while the
 * counter is created once per instance and exposed read-only, so callers change it in place.
 */
namespace Game.Battle
{
    public class ActiveBuffData
    {
        private Game.Table.Buff m_data;

        private TORROVEL.BoolCount m_counter = new TORROVEL.BoolCount();

        public ActiveBuffData()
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

        public TORROVEL.BoolCount Counter
        {
            get
            {
                return m_counter;
            }
        }
    }
}

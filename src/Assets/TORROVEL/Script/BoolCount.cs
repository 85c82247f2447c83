namespace TORROVEL
{
    /// <summary>
    /// 겹쳐 쓰는 켜짐 표시: 올린 만큼 내려야 꺼진다 (Value > 0 이면 켜짐).
    /// </summary>
    public class BoolCount
    {
        private int m_value = 0;

        public int Value
        {
            get { return m_value; }
        }

        public void Increase()
        {
            ++m_value;
        }

        /// <returns>내린 뒤에도 켜져 있으면 true</returns>
        public bool Decrease()
        {
            if (m_value > 0)
                --m_value;
            return m_value > 0;
        }
    }
}

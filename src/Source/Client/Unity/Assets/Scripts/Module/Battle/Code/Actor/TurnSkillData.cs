using Game.Table;

namespace Game.Battle
{
    // 스킬 슬롯 하나: 스킬 데이터와 남은 재사용 대기 시간.
    public class TurnSkillData
    {
        UnitSkill m_data;
        float m_coolDownTime = 0.0f;

        public TurnSkillData(UnitSkill data)
        {
            m_data = data;
        }

        public UnitSkill Data
        {
            get { return m_data; }
        }

        public float CoolDownTime
        {
            get { return m_coolDownTime; }
            set { m_coolDownTime = value < 0.0f ? 0.0f : value; }
        }

        /// 재사용 대기 시간이 다 찼으면 사용 가능.
        public bool IsZeroTurn()
        {
            return m_coolDownTime <= 0.0f;
        }
    }
}

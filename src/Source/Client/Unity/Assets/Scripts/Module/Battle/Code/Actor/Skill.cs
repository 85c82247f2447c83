/*
 * Holds the actor's two active skill slots, their cooldowns, and at most one reserved slot index.
 * OnCreate builds the slots from the unit and leaves a slot null when the unit lacks that skill.
 * Index lookups return null outside the range. Cooldowns are counted in battle turns: using a
 * skill resets it to the skill's TurnCount, SetGlobalCool raises every slot to a floor, and
 * UpdateSkillCooldown subtracts the turns that passed since its last call.
 */
using Game.Table;

namespace Game.Battle
{
    // 액터의 액티브 스킬 슬롯(유닛의 스킬1, 스킬2), 재사용 대기 시간과 예약.
    public class Skill : IElement
    {
        public const int INVALID_INDEX = -1;

        TurnSkillData[] m_skills = new TurnSkillData[0];
        int m_reserveIndex = INVALID_INDEX;
        int m_turn = 0;   // 마지막으로 센 전투 턴(GameFlow.TurnNow)

        public int UnitSkillCount
        {
            get { return m_skills.Length; }
        }

        public override void OnCreate()
        {
            Game.User.DraderexItem unit = Parent.UnitBase;
            m_skills = new TurnSkillData[] {
                unit.Skill1 == null ? null : new TurnSkillData(unit.Skill1),
                unit.Skill2 == null ? null : new TurnSkillData(unit.Skill2),
            };
            m_reserveIndex = INVALID_INDEX;
        }

        public Actor GetActor()
        {
            return Parent;
        }

        public UnitSkill GetSkillByIndex(int index)
        {
            TurnSkillData data = GetTurnSkillData(index);
            return data == null ? null : data.Data;
        }

        public TurnSkillData GetTurnSkillData(int index)
        {
            if (index < 0 || index >= m_skills.Length)
                return null;
            return m_skills[index];
        }

        public int GetReserveIndex()
        {
            return m_reserveIndex;
        }

        public void Reserve(int index)
        {
            // An out-of-range index or an empty slot clears the reservation instead of storing an
            // unusable index.
            m_reserveIndex = GetTurnSkillData(index) == null ? INVALID_INDEX : index;
        }

        /// 스킬을 썼다: 예약을 풀고 재사용 대기 시간을 스킬의 TurnCount 로 되돌린다.
        public void RestoreTurn(int index)
        {
            TurnSkillData data = GetTurnSkillData(index);
            if (data != null)
                data.CoolDownTime = data.Data.TurnCount;

            if (m_reserveIndex == index)
                m_reserveIndex = INVALID_INDEX;
        }

        /// 공통 대기 시간: 모든 슬롯이 적어도 이만큼은 기다린다.
        public void SetGlobalCool(float globalCool)
        {
            // Only raises cooldowns: a slot that is already waiting longer keeps its own time.
            foreach (TurnSkillData data in m_skills)
            {
                if (data != null && data.CoolDownTime < globalCool)
                    data.CoolDownTime = globalCool;
            }
        }

        /// 재사용 대기 시간은 턴(TurnCount)으로 센다: 매 프레임(GameFlow.OnUpdate) 그 사이 넘어간 전투 턴만큼 줄인다.
        public void UpdateSkillCooldown(float deltaTime)
        {
            int turn = IManager<LogicManager>.Instance.Get<GameFlow>().TurnNow;
            // Example: a last seen turn of 4 and a current turn of 6 give passed 2, so each slot's
            // cooldown drops by 2. Calls within the same turn give 0 and change nothing.
            int passed = turn - m_turn;
            m_turn = turn;
            // m_turn is updated before the death check, so turns that pass while the actor is dead
            // are never subtracted later.
            if (Parent.ActorState == E_ActorState.DEATH || passed <= 0)
                return;

            foreach (TurnSkillData data in m_skills)
            {
                if (data != null)
                    data.CoolDownTime -= passed;
            }
        }
    }
}

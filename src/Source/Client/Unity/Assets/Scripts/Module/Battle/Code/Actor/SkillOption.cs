/*
 * Holds the actor's active skill options keyed by type, so each type has at most one entry.
 * SetSkillOption, Remove and ClearSkillOption ask the parent's Status element to recompute
 * afterwards. UpdateTurn also recomputes once after its loop. OnRelease clears without
 * recomputing. Parent must be set and carry a Status element before any of those calls.
 */
using System.Collections.Generic;
using Game.Table;

namespace Game.Battle
{
    // 액터에 걸린 스킬 옵션들: 종류마다 하나. 턴이 지나면 지속 피해를 주고 줄어들며, 다 되면 풀린다.
    public class SkillOption : IElement
    {
        Dictionary<SKILL_OPTION_TYPE, SkillOptionData> m_options = new Dictionary<SKILL_OPTION_TYPE, SkillOptionData>();

        public SkillOptionData GetSkillOption(SKILL_OPTION_TYPE type)
        {
            SkillOptionData data;
            return m_options.TryGetValue(type, out data) ? data : null;
        }

        public void SetSkillOption(SkillOptionData data)
        {
            // Setting an existing type replaces the old entry and its Turn count instead of
            // stacking.
            m_options[data.Type] = data;
            Parent.GetElement<Status>().UpdateStatus();
        }

        /// <summary>
        /// Any type not listed here counts as a buff for IsBuff, RemoveBuff and RemoveDebuff.
        /// </summary>
        public static bool IsDebuffType(SKILL_OPTION_TYPE type)
        {
            switch (type)
            {
                case SKILL_OPTION_TYPE.BURN:
                case SKILL_OPTION_TYPE.POISON:
                case SKILL_OPTION_TYPE.BLEEDING:
                case SKILL_OPTION_TYPE.STUN:
                case SKILL_OPTION_TYPE.ATK_DOWN:
                case SKILL_OPTION_TYPE.DEF_DOWN:
                case SKILL_OPTION_TYPE.SPD_DOWN:
                case SKILL_OPTION_TYPE.CRI_DOWN:
                    return true;
            }
            return false;
        }

        public bool IsDebuff()
        {
            foreach (var type in m_options.Keys)
            {
                if (IsDebuffType(type))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// An actor holding both kinds of option makes IsBuff and IsDebuff both return true.
        /// </summary>
        public bool IsBuff()
        {
            foreach (var type in m_options.Keys)
            {
                if (!IsDebuffType(type))
                    return true;
            }
            return false;
        }

        public void RemoveDebuff()
        {
            Remove(true);
        }

        public void RemoveBuff()
        {
            Remove(false);
        }

        void Remove(bool debuff)
        {
            // The keys are copied first because removing from the dictionary while enumerating it
            // throws.
            var list = new List<SKILL_OPTION_TYPE>(m_options.Keys);
            foreach (var type in list)
            {
                if (IsDebuffType(type) == debuff)
                    m_options.Remove(type);
            }
            Parent.GetElement<Status>().UpdateStatus();
        }

        /// 한 턴이 지났다: 지속 피해를 주고 남은 턴을 줄인다.
        public void UpdateTurn(ActionSet set)
        {
            // A dead actor's options neither deal damage nor count down.
            if (m_options.Count == 0 || Parent.ActorState == E_ActorState.DEATH)
                return;

            Status status = Parent.GetElement<Status>();
            // Values are copied so entries can be removed inside the loop.
            var list = new List<SkillOptionData>(m_options.Values);
            foreach (var data in list)
            {
                switch (data.Type)
                {
                    case SKILL_OPTION_TYPE.BURN:
                    case SKILL_OPTION_TYPE.POISON:
                    case SKILL_OPTION_TYPE.BLEEDING:
                        float damage = data.GetTurnDamage(Parent);
                        status.HP -= damage;
                        // HP is lowered even when set is null; only the events are skipped.
                        if (set != null && set.ActionProc != null)
                        {
                            set.ActionProc.OnTurnDamage(Parent, damage);
                            // OnDeath fires only on the damage that brings HP to zero or below
                            // while the actor is not yet in DEATH.
                            if (status.HP <= 0.0f && Parent.ActorState != E_ActorState.DEATH)
                                set.ActionProc.OnDeath(Parent);
                        }
                        break;
                }

                // The pre-decrement means an option with Turn 3 acts on three calls and is removed
                // on the third (3→2, 2→1, 1→0). Non-damage options count down the same way.
                if (--data.Turn <= 0)
                    m_options.Remove(data.Type);
            }
            status.UpdateStatus();
        }

        public void ClearSkillOptionOnNextWave()
        {
            ClearSkillOption();
        }

        public void ClearSkillOption()
        {
            m_options.Clear();
            Parent.GetElement<Status>().UpdateStatus();
        }

        public override void OnRelease()
        {
            m_options.Clear();
        }
    }
}

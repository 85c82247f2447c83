/*
 * Keeps the actor's buff list, with at most one active buff per table group, and counts buffs down
 * at each turn end. Every change first recomputes Status, then notifies the observer while
 * finished buffs are still listed but marked inactive, and only then drops them. This order lets
 * hooks see buffs that just ended through ForeachAll.
 */
using System.Collections.Generic;

namespace Game.Battle
{
    // 액터에 걸린 버프(스펠 등에서 온 Table.Buff). 같은 그룹은 새것으로 바뀌고, 턴이 다 되면 꺼진다.
    public class Buff : IElement
    {
        List<BuffData> m_buffs = new List<BuffData>();

        public void AddDynamic(Game.Table.Buff data, int level)
        {
            if (data == null)
                return;

            // A new buff of the same group deactivates the old one instead of stacking with it.
            // Changed removes the old entry afterwards.
            BuffData same = m_buffs.Find(b => b.IsActive && b.Data.Group == data.Group);
            if (same != null)
                same.IsActive = false;

            BuffData buff = new BuffData();
            buff.Data = data;
            buff.Level = level;
            buff.Turn = data.TurnCount;
            buff.IsActive = true;
            m_buffs.Add(buff);

            Changed();
        }

        /// 켜져 있는 버프들.
        public void Foreach(System.Action<BuffData> action)
        {
            foreach (var buff in m_buffs.ToArray())
            {
                if (buff.IsActive)
                    action(buff);
            }
        }

        /// 막 꺼진 것까지 모든 버프(효과를 끄기 위해).
        public void ForeachAll(System.Action<BuffData> action)
        {
            foreach (var buff in m_buffs.ToArray())
                action(buff);
        }

        public override void OnTurnEnd()
        {
            bool changed = false;
            foreach (var buff in m_buffs)
            {
                // Decrease is only called on active buffs. When it returns true, the buff expires.
                if (buff.IsActive && buff.Decrease())
                {
                    buff.IsActive = false;
                    changed = true;
                }
            }

            if (changed)
                Changed();
        }

        void Changed()
        {
            Parent.GetElement<Status>().UpdateStatus();
            Parent.Observer.BuffChanged();
            // Removal comes last. UpdateStatus already skips inactive buffs through Foreach, while
            // BuffChanged hooks can still reach them through ForeachAll.
            m_buffs.RemoveAll(b => !b.IsActive);
        }

        public override void OnRelease()
        {
            foreach (var buff in m_buffs)
                buff.IsActive = false;
            Parent.Observer.BuffChanged();
            m_buffs.Clear();
        }
    }
}

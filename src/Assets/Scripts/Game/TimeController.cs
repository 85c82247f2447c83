/*
 * Holds one time scale for registered skeleton animations, kept in a single static instance.
 * SetTimeScale stores the value and pushes it to every registered animation. AddSkeletonAnimation
 * applies the current value when an animation registers, so late arrivals match.
 */
using System.Collections.Generic;

namespace Game
{
    public class TimeController
    {
        private static TimeController m_instance = new TimeController();
        public static TimeController Instance { get { return m_instance; } }

        private List<SkeletonAnimation> m_animatorList = new List<SkeletonAnimation>();
        private float m_fTimeScale = 1.0f;
        public float TimeScale { get { return m_fTimeScale; } }
        
        /// <summary>
        /// Empties the list but keeps the stored scale, so later additions still receive it.
        /// </summary>
        public void ClearList()
        {
            m_animatorList.Clear();
        }

        public void AddSkeletonAnimation(SkeletonAnimation add)
        {
            add.timeScale = m_fTimeScale;
            // Duplicates are allowed in the list; Remove takes out only the first match.
            m_animatorList.Add(add);
        }
        public void RemoveSkeletonAnimation(SkeletonAnimation remove)
        {
            m_animatorList.Remove(remove);
        }

        public void SetTimeScale(float fTime)
        {
            m_fTimeScale = fTime;
            foreach (var a in m_animatorList)
            {
                a.timeScale = m_fTimeScale;
            }
        }
    }

    
}

/*
 * Holds one achievement's progress as a pair of integers, which achievement and its current value,
 * both starting at zero.
 */
using System;

namespace Share.Packet.Achive
{
    public class AchieveUpdateData
    {
        public AchieveUpdateData()
        {
            AchievementIndex = 0;
            CurValue = 0;
        }

        //! Achievement.xml Index
        public int AchievementIndex
        {
            get;
            set;
        }

        //! 현재값 저장
        public int CurValue
        {
            get;
            set;
        }
    }
}

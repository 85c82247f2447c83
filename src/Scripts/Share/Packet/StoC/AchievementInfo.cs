/*
 * Server replies for achievements: a list of Achievement entries, empty until filled, and a single
 * achievement index for a completion reply.
 */
using System.Collections.Generic;

namespace Share.Packet.StoC
{
    public class AchievementInfo : IStoCPacket
    {
        /// <summary>
        /// A public field rather than an auto-property, unlike the other members in these packets.
        /// </summary>
        public List<Achievement> AchievementList;
        public AchievementInfo()
        {
            AchievementList = new List<Achievement>();
        }
    }


    public class AchievementComplete : IStoCPacket
    {
        public AchievementComplete()
        {
            AchievementIndex = 0;
        }

        //! 달성한 도전과제 번호
        public int AchievementIndex
        {
            get;
            set;
        }

    }
}

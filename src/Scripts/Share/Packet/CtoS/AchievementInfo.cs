/*
 * Two achievement request packets: one asks for achievement state and carries nothing, the other
 * reports a single completed achievement by index; each names its route through its Url override.
 */
namespace Share.Packet.CtoS
{
    public class AchievementInfo : ICtoSPacket
    {
        public AchievementInfo()
        {
        }

        public override string Url()
        {
            return "/User/AchievementInfo";
        }
    }

    public class AchievementComplete : ICtoSPacket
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

        public override string Url()
        {
            return "/Achievement/Complete";
        }
    }
}

/*
 * Two classes with the same pair of lists, Draderex entries and teams, both empty at construction.
 * Only DraderexInfo derives from IStoCPacket, while DraderexInfoIOS repeats that shape as a
 * standalone class.
 */
using System.Collections.Generic;

namespace Share.Packet.StoC
{
    //for ios
    public class DraderexInfoIOS
    {
        /// <summary>
        /// Initializes both lists so callers can add to them without a null check.
        /// </summary>
        public DraderexInfoIOS()
        {
            ListDraderex = new List<Draderex>();
            ListTeam = new List<TeamInfo>();
        }

        //! 디지몬 리스트
        public List<Draderex> ListDraderex
        {
            get;
            set;
        }

        //! 팀 리스트
        public List<TeamInfo> ListTeam
        {
            get;
            set;
        }
    }

    //! 디지몬 정보 응답 패킷
    public class DraderexInfo : IStoCPacket
    {
        public DraderexInfo()
        {
            ListDraderex = new List<Draderex>();
            ListTeam = new List<TeamInfo>();
        }

        //! 디지몬 리스트
        public List<Draderex> ListDraderex
        {
            get;
            set;
        }

        //! 팀 리스트
        public List<TeamInfo> ListTeam
        {
            get;
            set;
        }



    }


}

using Game.Lobby;
using System;

namespace Game.User
{
    public class FriendData
    {
        /// <summary>
        /// 친구 아이디 
        /// </summary>
        public int FriendID { get; set; }
        /// <summary>
        /// 친구 닉네임
        /// </summary>
        public string NickName { get; set; }
        /// <summary>
        /// 친구의 레벨
        /// </summary>
        public int FriendLevel { get; set; }
        /// <summary>
        /// 디지몬 인덱스
        /// </summary>
        public int DraderexIndex { get; set; }
        /// <summary>
        /// 디지몬 레벨
        /// </summary>
        public int DraderexLevel { get; set; }
        /// <summary>
        /// DB에서의 아이디
        /// </summary>
        public int DBIndex { get; set; }
        /// <summary>
        /// 마지막 로그인 시간
        /// </summary>
        public DateTime Time { get; set; }
        /// <summary>
        /// 선물 여부
        /// </summary>
        public bool Present { get; set; }

        public int PvPPoint { get; set; }

        /// <summary>
        /// userLevel is stored as FriendLevel. The other arguments map one-to-one, in the same
        /// order as the parameters. Time is kept exactly as passed, with no conversion. Callers
        /// must keep this positional order, since several adjacent parameters share a type.
        /// </summary>
        public static FriendData CreateData(int friendId, string nickName, int userLevel, int draderexIndex, int draderexLevel, int dbIndex, DateTime time, bool present, int pvpPoint)
        {
            var data = new FriendData
            {
                FriendID = friendId,
                NickName = nickName,
                FriendLevel = userLevel,
                DraderexIndex = draderexIndex,
                DraderexLevel = draderexLevel,
                DBIndex = dbIndex,
                Time = time,
                Present = present,
                PvPPoint = pvpPoint
            };

            return data;
        }
    }
}

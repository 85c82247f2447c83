/*
 * A reply holding the user's mail as a list of Mail entries, empty at construction.
 */
using System.Collections.Generic;

namespace Share.Packet.StoC
{
    //! 메일 정보 응답 패킷
    public class MailList : IStoCPacket
    {
        public MailList()
        {
            ListMail = new List<Mail>();
        }

        //! 유저 메일목록
        public List<Mail> ListMail
        {
            get;
            set;
        }
    }
}

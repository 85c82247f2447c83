/*
 * Represents one mail entry as read-only values: every field is private and exposed only through
 * getters. CreateData is the sole way to fill them, using an object initializer that reaches the
 * private fields from inside the class. Property names differ from the parameters, so dest becomes
 * Description and registerDate becomes RegistDate.
 */
using Game.Lobby;
using System;

namespace Game.User
{
    public class MailData
    {
        private long m_mailID;
        /// <summary>
        /// The empty-string defaults only apply to instances not built by CreateData, which
        /// overwrites both strings with whatever is passed, including null.
        /// </summary>
        private string m_Sender = string.Empty;
        private int m_MailType;
        private int m_MailValue1;
        private int m_MailValue2;
        private DateTime m_RegisterTime;
        private DateTime m_DeleteTime;
        private string m_Description = string.Empty;

        public long MailID
        {
            get { return m_mailID; }
        }
        
        public string Sender
        {
            get { return m_Sender; }
        }
        
        public int MailType
        {
            get { return m_MailType; }
        }
        
        public int ItemValue1
        {
            get { return m_MailValue1; }
        }
        
        public int ItemValue2
        {
            get { return m_MailValue2; }
        }

        public DateTime DeleteTime
        {
            get { return m_DeleteTime; }
        }

        public DateTime RegistDate
        {
            get { return m_RegisterTime; }
        }

        public string Description
        {
            get { return m_Description; }
        }

        
        /// <summary>
        /// itemValue1 and itemValue2 are exposed as ItemValue1 and ItemValue2. Nothing is
        /// validated, so deleteDate may precede registerDate.
        /// </summary>
        public static MailData CreateData(long mailId, string sender, int mailType, int itemValue1, int itemValue2, DateTime registerDate, DateTime deleteDate, string dest)
        {
            var data = new MailData
            {
                m_mailID = mailId,
                m_Sender = sender,
                m_MailType = mailType,
                m_MailValue1 = itemValue1,
                m_MailValue2 = itemValue2,
                m_RegisterTime = registerDate,
                m_DeleteTime = deleteDate,
                m_Description = dest
            };

            return data;
        }
    }
}

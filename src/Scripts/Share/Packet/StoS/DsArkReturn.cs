/*
 * Result shapes with a common head of resultType, resultNo and Message strings, differing in
 * recordSet. In DsArkReturn2 it is a plain string. In DsArkExitCancelReturn it is a nested object
 * holding a USN. In DsArkNickRegReturn it is a nested object holding a token and uSn. None of
 * these classes derives from a packet base.
 */
namespace Share.Packet.StoS
{
    public class DsArkReturn2 
    {
        public DsArkReturn2()
        {
            resultType = string.Empty;
            resultNo = string.Empty;
            Message = string.Empty;
            recordSet = string.Empty;
        }

        public string resultType
        {
            get;
            set;
        }

        public string resultNo
        {
            get;
            set;
        }

        public string Message
        {
            get;
            set;
        }

        public string recordSet
        {
            get;
            set;
        }
    }

    public class DsArkExitCancelReturn
    {
        /// <summary>
        /// Leaves recordSet unassigned, so it is null on a new instance, unlike DsArkNickRegReturn,
        /// which builds an empty one; check for null before reading its USN.
        /// </summary>
        public DsArkExitCancelReturn()
        {
            resultType = string.Empty;
            resultNo = string.Empty;
            Message = string.Empty;
        }

        public string resultType
        {
            get;
            set;
        }

        public string resultNo
        {
            get;
            set;
        }

        public string Message
        {
            get;
            set;
        }

        public RecordSet recordSet
        {
            get;
            set;
        }

        /// <summary>
        /// Nested type local to DsArkExitCancelReturn; the RecordSet inside DsArkNickRegReturn is a
        /// separate type despite the same name.
        /// </summary>
        public class RecordSet
        {
            public RecordSet()
            {
                USN = string.Empty;
            }

           public string USN
           {
               get;
               set;
           }
         
        }

    }



    public class DsArkNickRegReturn
    {
        public DsArkNickRegReturn()
        {
            resultType = string.Empty;
            resultNo = string.Empty;
            Message = string.Empty;
            // Creates the nested record up front, so recordSet.uSn reads as empty rather than
            // throwing on a new instance.
            recordSet = new RecordSet();
        }

        public string resultType
        {
            get;
            set;
        }

        public string resultNo
        {
            get;
            set;
        }

        public string Message
        {
            get;
            set;
        }

        public RecordSet recordSet
        {
            get;
            set;
        }

        public class RecordSet
        {
            public RecordSet()
            {
                BDAccessToken = string.Empty;
                uSn = string.Empty;
            }

            public string BDAccessToken
            {
                get;
                set;
            }

            public string uSn
            {
                get;
                set;
            }
        }

    }

}

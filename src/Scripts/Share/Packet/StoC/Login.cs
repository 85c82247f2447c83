/*
 * Server replies for the sign-in steps: a member-less error type, the main login result, the
 * pre-authentication result, and replies for the two alternate sign-ins, account creation and
 * nickname registration. Every constructor starts strings empty, integers at zero and flags false,
 * except Login, whose TodayAttendanceCheck starts true. The System import is what lets
 * JalriviaJoin write String.Empty.
 */
using System;


namespace Share.Packet.StoC
{
    /// <summary>
    /// Has no members, so an instance holds nothing beyond its type.
    /// </summary>
    public class GenericError : IStoCPacket
    {
        public GenericError() { }
    }

    public class Login : IStoCPacket
    {
        /// <summary>
        /// BlockReason, like the other integers, is zero on a fresh instance, so code reading it
        /// cannot tell an unset value from a zero.
        /// </summary>
        public Login()
        {
            AccountID = 0;
            DBIndex = 0;
            NickName = string.Empty;
            BlockReason = 0;
            CurrentAttendanceType = 0;
            // The only flag in these replies that defaults to true; an instance whose value is
            // never set reads as already checked.
            TodayAttendanceCheck = true;
            AttendanceDay = 0;
            XignCodeSeed = string.Empty;
        }

        public int AccountID
        {
            get;
            set;
        }

        //! 계정 DB 인덱스
        public int DBIndex
        {
            get;
            set;
        }

        public string NickName
        {
            get;
            set;
        }

        public int BlockReason
        {
            get;
            set;
        }

        public int CurrentAttendanceType
        {
            get;
            set;
        }

        public bool TodayAttendanceCheck
        {
            get;
            set;
        }

        public int AttendanceDay
        {
            get;
            set;
        }

        public string XignCodeSeed
        {
            get;
            set;
        }
    }

   
    /// <summary>
    /// Properties keep their lower-camel names as they stand; recordSet is a plain string here,
    /// unlike the object-typed recordSet in two of the StoS result classes.
    /// </summary>
    public class PreAuth : IStoCPacket
    {
        public PreAuth()
        {
            errMsg = string.Empty;
            recordSet = string.Empty;
            uSn = string.Empty;
            uSvcStatus = string.Empty;
        }

        //! 에러메시지
        public string errMsg
        {
            get;
            set;
        }

        //! 레코드셋
        public string recordSet
        {
            get;
            set;
        }

        //! 회원번호
        public string uSn
        {
            get;
            set;
        }

        //! 사용자 서비스 상태
        public string uSvcStatus
        {
            get;
            set;
        }

    }


    //! 로그인 응답 패킷
    public class AnotherLogin : IStoCPacket
    {   
        /// <summary>
        /// AnotherLogin and JalriviaLogin replies have identical members: an error text, the token
        /// in use, the USN and the isAccount flag, false until set.
        /// </summary>
        public AnotherLogin()
        {
            ErrMsg = string.Empty;
            BDAccessToken = string.Empty;
            USN = string.Empty;
            isAccount = false;
            
        }

        //! 에러 메시지
        public string ErrMsg
        {
            get;
            set;
        }

        //! 사용중인 BDAccessToken 값을 넘겨준다.
        public string BDAccessToken
        {
            get;
            set;
        }

        //! 고유회원번호
        public string USN
        {
            get;
            set;
        }

        public bool isAccount
        {
            get;
            set;
        }
        
    }


    public class JalriviaLogin:IStoCPacket
    {
        public JalriviaLogin()
        {
            ErrMsg = string.Empty;
            BDAccessToken = string.Empty;
            USN = string.Empty;
            isAccount = false;

        }

        //! 에러 메시지
        public string ErrMsg
        {
            get;
            set;
        }

        //! 사용중인 BDAccessToken 값을 넘겨준다.
        public string BDAccessToken
        {
            get;
            set;
        }

        public string USN
        {
            get;
            set;
        }

        public bool isAccount
        {
            get;
            set;
        }



    }

    public class JalriviaJoin:IStoCPacket
    {
        /// <summary>
        /// Only the error text and the token; unlike the login replies it carries no USN or
        /// isAccount flag.
        /// </summary>
        public JalriviaJoin()
        {
            ErrMsg = String.Empty;
            BDAccessToken = String.Empty;
        }

        public string ErrMsg
        {
            get;
            set;
        }

        public string BDAccessToken
        {
            get;
            set;
        }
       
    }

    public class AddNickName : IStoCPacket
    {
        /// <summary>
        /// Widest sign-in reply: it returns the USN, token and nickname together with account ID,
        /// DB index and account type, all empty or zero by default.
        /// </summary>
        public AddNickName()
        {
            ErrMsg = string.Empty;
            USN = string.Empty;
            BDAccessToken = string.Empty;
            NickName = string.Empty;
            AccountID = 0;
            DBIndex = 0;
            AccountType = 0;

        }

        public string ErrMsg
        {
            get;
            set;
        }

        public string USN
        {
            get;
            set;
        }

        public string BDAccessToken
        {
            get;
            set;
        }

        public string NickName
        {
            get;
            set;
        }

        public int AccountID
        {
            get;
            set;
        }

        public int DBIndex
        {
            get;
            set;
        }

        public int AccountType
        {
            get;
            set;
        }



        
    }

}

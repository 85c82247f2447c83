/*
 * Request packets for sign-in, sign-out, account creation and nickname registration, plus
 * property-free queries for user info, battle status and emblems. Each class overrides Url to name
 * its route. Where a class has properties, it offers a parameterless constructor that starts
 * strings empty and integers at zero, beside a constructor that assigns every property in
 * parameter order. Those constructors copy arguments without checks, so null strings are stored as
 * null. Every request here with properties carries DeviceUniqueID, and all of them but Login and
 * LogOut also carry BDAccessToken.
 */
namespace Share.Packet.CtoS
{
    /// <summary>
    /// Unlike the other sign-in requests here it carries no BDAccessToken; instead it sends USN, a
    /// numeric Version and two PreAuth-prefixed strings.
    /// </summary>
    public class Login : ICtoSPacket
    {
        public Login()
        {
            USN = string.Empty;
            Version = 0;
            PreAuthUSN = string.Empty;
            PreAuthUSvcStatus = string.Empty;
            DeviceUniqueID = string.Empty;
        }

        /// <summary>
        /// Four of the five parameters are strings, so swapping them still compiles; callers must
        /// keep the order USN, Version, PreAuthUSN, PreAuthUSvcStatus, DeviceUniqueID.
        /// </summary>
        public Login(string _USN, int _Version, string _PreAuthUSN, string _PreAuthUSvcStatus, string _DeviceUniqueID)
        {
            USN = _USN;
            Version = _Version;
            PreAuthUSN = _PreAuthUSN;
            PreAuthUSvcStatus = _PreAuthUSvcStatus;
            DeviceUniqueID = _DeviceUniqueID;
        }

        public string USN
        {
            get;
            set;
        }

        public int Version
        {
            get;
            set;
        }

        public string PreAuthUSN
        {
            get;
            set;
        }

        public string PreAuthUSvcStatus
        {
            get;
            set;
        }

        public string DeviceUniqueID
        {
            get;
            set;
        }

        public override string Url()
        {
            return "/Login";
        }
    }


    /// <summary>
    /// Sign-out request identified only by the device ID; the parameterless form holds an empty
    /// string.
    /// </summary>
    public class LogOut : ICtoSPacket
    {
        public LogOut()
        {
            DeviceUniqueID = string.Empty;
        }

        public LogOut(string _DeviceUniqueID)
        {
            DeviceUniqueID = _DeviceUniqueID;
        }

        public string DeviceUniqueID
        {
            get;
            set;
        }

        public override string Url()
        {
            return "/Login/Out";
        }
    }

    /// <summary>
    /// Has no properties, so everything it conveys is its type and the route Url returns.
    /// </summary>
    public class UserInfo : ICtoSPacket
    {
        public UserInfo(){}

        public override string Url()
        {
            return "/User/Info";
        }
    }

    public class UserBattleStatus : ICtoSPacket
    {   
        public UserBattleStatus() { }

        public override string Url()
        {
            return "/User/BattleStatus";
        }
    }

    /// <summary>
    /// Pre-login request pairing the device ID with a BDAccessToken, both empty by default.
    /// </summary>
    public class PreAuth : ICtoSPacket
    {
        public PreAuth()
        {
            DeviceUniqueID = string.Empty;
            BDAccessToken = string.Empty;
        }

        public PreAuth(string _DeviceUniqueID, string _BDAccessToken)
        {
            DeviceUniqueID = _DeviceUniqueID;
            BDAccessToken = _BDAccessToken;
        }
        public string DeviceUniqueID
        {
            get;
            set;
        }

        public string BDAccessToken
        {
            get;
            set;
        }

        public override string Url()
        {
            return "/PreLogin/PreAuth";
        }
    }

    /// <summary>
    /// The widest sign-in request: device ID, user ID, email, an integer LoginType, and two tokens,
    /// AccessToken and BDAccessToken, kept as separate strings.
    /// </summary>
    public class AnotherLogin : ICtoSPacket
    {
        public AnotherLogin()
        {
            DeviceUniqueID = string.Empty;
            UserID = string.Empty;
            UserEmail = string.Empty;
            LoginType = 0;
            AccessToken = string.Empty;
            BDAccessToken = string.Empty;
        }
        /// <summary>
        /// Six parameters, five of them strings; the order must be DeviceUniqueID, UserID,
        /// UserEmail, LoginType, AccessToken, BDAccessToken, because nothing checks which string is
        /// which.
        /// </summary>
        public AnotherLogin(string _DeviceUniqueID, string _UserID, string _UserEmail, int _LoginType, string _AccessToken, string _BDAccessToken)
        {
            DeviceUniqueID = _DeviceUniqueID;
            UserID = _UserID;
            UserEmail = _UserEmail;
            LoginType = _LoginType;
            AccessToken = _AccessToken;
            BDAccessToken = _BDAccessToken;
        }

        public string DeviceUniqueID
        {
            get;
            set;
        }

        public string UserID
        {
            get;
            set;
        }

        public string UserEmail
        {
            get;
            set;
        }

        public int LoginType
        {
            get;
            set;
        }

        public string AccessToken
        {
            get;
            set;
        }

        
        public string BDAccessToken
        {
            get;
            set;
        }

        public override string Url()
        {
            return "/PreLogin/AnotherLogin";
        }
    }


    /// <summary>
    /// Sign-in by user ID and password; the password string is stored as given, with no
    /// transformation in this class.
    /// </summary>
    public class JalriviaLogin : ICtoSPacket
    {
        public JalriviaLogin()
        {
            DeviceUniqueID = string.Empty;
            UserID = string.Empty;
            UserPass = string.Empty;
            BDAccessToken = string.Empty;
        }
        public JalriviaLogin(string _DeviceUniqueID, string _UserID, string _UserPass, string _BDAccessToken)
        {
            DeviceUniqueID = _DeviceUniqueID;
            UserID = _UserID;
            UserPass = _UserPass;
            BDAccessToken = _BDAccessToken;
        }

        public string DeviceUniqueID
        {
            get;
            set;
        }

        public string UserID
        {
            get;
            set;
        }

        public string UserPass
        {
            get;
            set;
        }

        public string BDAccessToken
        {
            get;
            set;
        }

        public override string Url()
        {
            return "/PreLogin/JalriviaLogin";
        }
    }

    /// <summary>
    /// Account creation request, the same shape as the JalriviaLogin request except that Email
    /// takes the place of UserID.
    /// </summary>
    public class JalriviaJoin : ICtoSPacket
    {
        public JalriviaJoin()
        {
            DeviceUniqueID = string.Empty;
            Email = string.Empty;
            UserPass = string.Empty;
            BDAccessToken = string.Empty;
        }

        /// <summary>
        /// All four parameters are strings, so the compiler cannot catch a swapped order:
        /// DeviceUniqueID, Email, UserPass, BDAccessToken.
        /// </summary>
        public JalriviaJoin(string _DeviceUniqueID, string _Email, string _UserPass, string _BDAccessToken)
        {
             DeviceUniqueID  = _DeviceUniqueID;
             Email = _Email;
             UserPass = _UserPass;
             BDAccessToken = _BDAccessToken;
        }
        public string DeviceUniqueID
        {
            get;
            set;
        }

        public string Email
        {
            get;
            set;
        }


        public string UserPass
        {
            get;
            set;
        }

        public string BDAccessToken
        {
            get;
            set;
        }
        
        public override string Url()
        {
            return "/PreLogin/JalriviaJoin";
        }

    }

    /// <summary>
    /// Nickname registration request; besides the device ID and token it sends the integer
    /// AccountType and a USN.
    /// </summary>
    public class AddNickName : ICtoSPacket
    {
        public AddNickName()
        {
            DeviceUniqueID = string.Empty;
            NickName = string.Empty;
            BDAccessToken = string.Empty;
            AccountType = 0;
            USN = string.Empty;

        }
        /// <summary>
        /// Parameter order is DeviceUniqueID, NickName, BDAccessToken, AccountType, USN; the four
        /// string parameters are interchangeable to the compiler.
        /// </summary>
        public AddNickName(string _DeviceUniqueID,string _NickName,string _BDAccessToken,int _AccountType,string _USN)
        {
            DeviceUniqueID = _DeviceUniqueID;
            NickName = _NickName;
            BDAccessToken = _BDAccessToken;
            AccountType = _AccountType;
            USN = _USN;
        }

        public string DeviceUniqueID
        {
            get;
            set;
        }

        public string NickName
        {
            get;
            set;
        }

        public string BDAccessToken
        {
            get;
            set;
        }

        public int AccountType
        {
            get;
            set;
        }

        public string USN
        {
            get;
            set;
        }

        

        public override string Url()
        {
            return "/AddNickName/AddNickName";
        }
    }

    //! 엠블럼 정보
    public class EmblemInfo : ICtoSPacket
    {
        /// <summary>
        /// Like UserInfo, a route-only request with no properties.
        /// </summary>
        public EmblemInfo()
        {
        }

        public override string Url()
        {
            return "/User/EmblemInfo";
        }

    }

}

/*
 * Runs account login and creation for Facebook, Google Play Games, email (Jalrivia) and guest
 * accounts, sending request packets through Http.Instance and keeping the BD access token, USN and
 * account id in SaveData. Each flow locks the current login screen, reached as an ILoginUI, and
 * unlocks it on failure or when a step hands control on. Facebook runs LoginFacebook, CallFBLogin,
 * LoginFacebookCallback, EmailCallback; Google runs LoginGoogle, the permission check, GoogleAuth,
 * LoginGoogleCallback and the LoginGoogleGetUser coroutine. LoginUSNCheck then stores the server's
 * token and USN for a login or, in the lobby, for an account change.
 */
using System.Collections;
using System.Collections.Generic;
using TORROVEL;
using Game.Network;
using Game.GUI;
using Share;
using static Share.Const_Login;
using Share.Packet;
using Share.Packet.CtoS;
using GooglePlayGames;
using GooglePlayGames.OurUtils;
using Game;
using system = GameUtil;
using Facebook.Unity;
using UnityEngine;
using Encoding = System.Text.Encoding;

public class GameLoginManager : IManager<GameLoginManager>
{
    private const string GAME_INFO_VER = "VER_101";

    public E_LoginType LoginType
    {
        get { return m_loginType; }
        set { m_loginType = value; }
    }

    /// <summary>
    /// Whether the Facebook flow attaches the saved BD access token to its AnotherLogin packet;
    /// AccountCreate turns it off by calling LoginFacebook(false).
    /// </summary>
    private bool m_useToken;

    private E_LoginType m_loginType = E_LoginType.GUEST;

    /// <summary>
    /// Token and USN from the last LoginUSNCheck outside the lobby, kept until SendAddNickName
    /// sends them with the chosen nickname.
    /// </summary>
    public string BdAccessTokenTemp = string.Empty;
    public string USNTemp = string.Empty;

    /// <summary>
    /// 패널 잠금 UI
    /// </summary>
    public void LockUI()
    {
        // Locking works only when the current GUI implements ILoginUI; otherwise this method and
        // the other forwarding methods below do nothing.
        ILoginUI loginUI = LogicManager.Instance.GetCurrentGUI() as ILoginUI;
        if (loginUI == null) return;
        loginUI.LockUI(true);
    }

    /// <summary>
    /// 패널 잠금 UI
    /// </summary>
    public void UnLockUI()
    {
        ILoginUI loginUI = LogicManager.Instance.GetCurrentGUI() as ILoginUI;
        if (loginUI == null) return;
        loginUI.LockUI(false);
    }

    /// <summary>
    /// 구글 로그인 이메일 체크 끝
    /// </summary>
    public void LoginGoogleGetUserCallback(bool result, string userID)
    {
        ILoginUI loginUI = LogicManager.Instance.GetCurrentGUI() as ILoginUI;
        if (loginUI == null) return;
        loginUI.StartLoginGoogleGetUserCallback(result, userID);
    }

    /// <summary>
    /// 구글 로그인 퍼미션 요청
    /// </summary>
    public void RequestPermission()
    {
        ILoginUI loginUI = LogicManager.Instance.GetCurrentGUI() as ILoginUI;
        if (loginUI == null) return;
        loginUI.RequestPermission();
    }

    /// <summary>
    /// 계정 생성 전 프리오스 하면 처음부터 시작
    /// UI 잠금
    /// </summary>
    public void AccountCreatePreAuth()
    {
        // Sends PreAuth with the device id and an empty token, unlike AccountLogin which sends the
        // saved token; the UI stays locked until something calls UnLockUI.
        Http.Instance.Send(new PreAuth(SystemInfo.deviceUniqueIdentifier, string.Empty));

        // UI 잠금
        LockUI();
    }

    /// <summary>
    /// FB 로그인 진입지점.
    /// 1. FB.IsInitialized 상태 체크, 2. 초기화 시작,  3. FB.IsLoggedIn 이면 로그아웃
    /// FB.Init(할일 끝나고 콜백할 대리자, 언숨김 콜백, Optional VDI)
    /// </summary>
    public void LoginFacebook(bool usetoken = true)
    {
        m_useToken = usetoken;
        LockUI();

        // FB.Init is given CallFBLogin as its completion callback, so both branches continue in
        // CallFBLogin.
        if (!FB.IsInitialized)
        {
            FB.Init(CallFBLogin, OnHideUnity);
        }
        else
        {
            CallFBLogin();
        }
    }

    /// <summary>
    /// 페북 로그인 API 언숨김?
    /// </summary>
    void OnHideUnity(bool isGameShown)
    {
    }

    /// <summary>
    /// 페북 로그인 API
    /// </summary>
    void CallFBLogin()
    {
        // Checked again because this method also runs as the FB.Init callback; a failure is
        // logged, shown to the user and unlocks the UI.
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            SendLoginLog("Init Fail", "FacebookFail");
            MessageBox.ShowConfirm(GameText.GetText(200029));
            UnLockUI();
            return;
        }

        UnLockUI();

        // Any existing Facebook session is closed first, so LogInWithReadPermissions starts from a
        // logged-out state.
        if (FB.IsLoggedIn)
        {
            FB.LogOut();
        }

        var perms = new List<string>() { "public_profile", "email", "user_friends" };
        FB.LogInWithReadPermissions(perms, LoginFacebookCallback);
    }

    /// <summary>
    /// 페북 로그인 안되면 Fail, 로그아웃 하고 콜백
    /// </summary>
    void LoginFacebookCallback(ILoginResult result)
    {
        // On error the raw result is logged, the user is told, the UI unlocked and the session
        // closed.
        if (null != result.Error)
        {
            SendLoginLog(result.Error + " " + result.RawResult, "FacebookFail");
            FBError fbError = system.JsonDeserialize<FBError>(result.RawResult);
            MessageBox.ShowConfirm(GameText.GetText(200029));
            UnLockUI();
            FB.LogOut();
            return;
        }

        if (FB.IsLoggedIn)
        {
            // The Graph API request asks for id, name and email; EmailCallback needs the email.
            FB.API("me?fields=id,name,email", HttpMethod.GET, EmailCallback);
        }
        else
        {
            UnLockUI();
        }
    }

    /// <summary>
    /// 이메일 콜백 에러시 Fail, 로그아웃 하고 콜백
    /// 로그인 했다면 패킷 보내고 로그아웃
    /// </summary>
    void EmailCallback(IResult result)
    {
        if (null != result.Error)
        { 
            SendLoginLog(result.Error + " " + result.RawResult, "FacebookFail");
            UnLockUI();
            FB.LogOut();
            MessageBox.ShowConfirm(GameText.GetText(200018));
        }
        else
        {
            FBField field = system.JsonDeserialize<FBField>(result.RawResult);
            // AnotherLogin is sent only when an email is present; otherwise the session is closed
            // and a message shown.
            if (string.IsNullOrEmpty(field.email))
            {
                FB.LogOut();
                UnLockUI();
                MessageBox.ShowConfirm(GameText.GetText(200046));
                return;
            }
            LoginType = E_LoginType.FACEBOOK;

            // Sends device id, Facebook user id, email, login type, Facebook token and, when
            // m_useToken is set, the saved BD token; the Facebook session is closed right after
            // sending.
            Http.Instance.Send(new AnotherLogin(SystemInfo.deviceUniqueIdentifier, AccessToken.CurrentAccessToken.UserId, field.email, (int)E_LoginType.FACEBOOK, AccessToken.CurrentAccessToken.TokenString, m_useToken ? GetUserToken() : string.Empty));

            FB.LogOut();
        }
    }

    /// <summary>
    /// 페이스북 로그 아웃
    /// 언락
    /// </summary>
    void CallFBLogout()
    {
        FB.LogOut();
        UnLockUI();
    }

    #region 구글
    /// <summary>
    /// 구글 로그인, 인가 체크
    /// </summary>
    public void LoginGoogle()
    {
        GoogleCheckPermission();
    }

    /// <summary>
    /// 디바이스
    /// 구글 로그인
    /// </summary>
    void GoogleAuth()
    {
        // An already authenticated Play Games user skips straight to reading the account details;
        // otherwise the UI locks and LoginGoogleCallback receives the result.
        PlayGamesPlatform.DebugLogEnabled = true;
        if (Social.localUser.authenticated)
        {
            CheckEmailPermission();
        }
        else
        {
            LockUI();
            PlayGamesPlatform.Activate();
            Social.localUser.Authenticate(LoginGoogleCallback);
        }
    }

    /// <summary>
    /// 디바이스 로그인 결과
    /// 언락
    /// </summary>
    public void LoginGoogleCallback(bool result)
    {
        if (!result)
        {
            MessageBox.ShowConfirm(GameText.GetText(200028));
            UnLockUI();
            return;
        }

        CheckEmailPermission();
    }

    /// <summary>
    /// 유저 정보 체크 시작
    /// </summary>
    void CheckEmailPermission()
    {
        PlayGamesHelperObject.RunCoroutine(LoginGoogleGetUser());
    }

    /// <summary>
    /// 구글 로그인 유저 정보 체크
    /// </summary>
    IEnumerator LoginGoogleGetUser()
    {
        // Polls every 0.3 seconds until token, email and user id are all present, giving up after
        // 3 seconds: starting at Time.time 10 the deadline is 13, so about ten polls run.
        float timeWait = Time.time + 3.0f;
        string email = string.Empty;
        string accessToken = string.Empty;
        string userID = string.Empty;

        accessToken = PlayGamesPlatform.Instance.GetAccessToken();
        email = ((PlayGamesLocalUser)Social.localUser).Email;
        userID = PlayGamesPlatform.Instance.GetUserId();

        while (timeWait > Time.time)
        {
            yield return new WaitForSeconds(0.3f);

            accessToken = PlayGamesPlatform.Instance.GetAccessToken();
            email = ((PlayGamesLocalUser)Social.localUser).Email;
            userID = PlayGamesPlatform.Instance.GetUserId();

            if (!string.IsNullOrEmpty(accessToken) && !string.IsNullOrEmpty(email) && !string.IsNullOrEmpty(userID))
            {
                // The access token is sent to Google's tokeninfo endpoint to obtain its user_id.
                WWW www = new WWW(string.Format("https://www.googleapis.com/oauth2/v1/tokeninfo?access_token={0}", accessToken));
                yield return www;

                // A failed tokeninfo request still reports success, using the Play Games user id
                // instead.
                if (www.isDone == false || www.text == null || string.IsNullOrEmpty(www.text) || www.error != null)
                {
                    LoginGoogleGetUserCallback(true, userID);
                    yield break;
                }

                GoogleTokenInfo userIDData = null;
                try
                {
                    userIDData = system.JsonDeserialize<GoogleTokenInfo>(www.text);
                }
                catch (System.Exception e)
                {
                    SendLoginLog(string.Format("{0},{1}", www.text, e.Message), "TokenParseError");
                }

                // A parse failure, already logged as TokenParseError, falls back to the Play Games
                // user id as well.
                if (null == userIDData)
                {
                    LoginGoogleGetUserCallback(true, userID);
                    yield break;
                }

                LoginGoogleGetUserCallback(true, userIDData.user_id);
                yield break;
            }
        }

        // Reached only when the 3-second wait passes without all three values.
        LoginGoogleGetUserCallback(false, string.Empty);
    }

    /// <summary>
    /// 안드로이드 디바이스에 구글 로그인 퍼미션이 되어있는지 확인
    /// 퍼미션 체크 결과
    /// </summary>
    void GoogleCheckPermission()
    {
        // Request code 100 is matched in GoogleCheckPermissionResult, which ignores results with
        // any other code.
        AndroidMgr.GetInstance().CheckPermission("android.permission.GET_ACCOUNTS", 100, "이거 안하면 안됨", GoogleCheckPermissionResult);
    }

    /// <summary>
    /// 인가 결과 받기
    /// </summary>
    public void GoogleCheckPermissionResult(int requestCode, bool result)
    {
        if (requestCode != 100)
        {
            return;
        }

        if (result)
        {
            GoogleAuth();
        }
        else
        {
            // Without the permission the current login UI is asked to request it, and the UI is
            // unlocked.
            RequestPermission();

            // 인가 없음
            UnLockUI();
        }
    }

    /// <summary>
    /// Shape of the Graph API me response; only email is read.
    /// </summary>
    public class FBField
    {
        public string id { get; set; }
        public string name { get; set; }
        public string email { get; set; }
    }

    public class FBError
    {
        public string error { get; set; }
        public string message { get; set; }
        public string type { get; set; }
        public int code { get; set; }
        public int error_subcode { get; set; }
    }

    /// <summary>
    /// Fields of Google's tokeninfo response; only user_id is read.
    /// </summary>
    public class GoogleTokenInfo
    {
        public string issued_to { get; set; }
        public string audience { get; set; }
        public string user_id { get; set; }
        public string scope { get; set; }
        public int expires_in { get; set; }
        public string access_type { get; set; }
    }
    #endregion
    /// <summary>
    /// 계정 생성
    /// 로그인 방식에 따라 각각 다른 계정생성 및 로그인 시스템 가동됨
    /// </summary>
    public void AccountCreate()
    {

        // Dispatches on the current LoginType; APPLE has no flow and does nothing.
        switch (LoginType)
        {
            case E_LoginType.FACEBOOK: LoginFacebook(false); break;
            case E_LoginType.GOOGLE: LoginGoogle(); break;
            case E_LoginType.BANDAINAMCO: LogicManager.Instance.PushGameLogic<LogicJalriviaLogin>(); break;
            case E_LoginType.GUEST: GetNickname(); break;
            case E_LoginType.APPLE: break;
        }
    }

    /// <summary>
    /// 유니티 닉네임 입력 창 생성
    /// </summary>
    public void GetNickname()
    {
        LogicManager.Instance.PushGameLogic<LogicInputName>();
    }

    /// <summary>
    /// 저장된 USN으로 로그인 패킷 전송
    /// </summary>
    public void AccountLogin(string uSn, string uSvcStatus)
    {
        // Sends the saved USN, a fixed numeric value, the given uSn and service status, and the
        // device id.
        string accountPacket = SaveData.Instance.GetString(LoginPacket.US_NUMBER, string.Empty);

        Http.Instance.Send(new Login(accountPacket, 20150714, uSn, uSvcStatus, SystemInfo.deviceUniqueIdentifier));
    }

    /// <summary>
    /// 이메일 계정 가입하기
    /// </summary>
    public void JalriviaAccountCreate(bool usetoken = false)
    {
        // Assumes the current GUI is a GUIJalriviaLogin; its three input fields are validated
        // before JalriviaJoin is sent.
        GUIJalriviaLogin jalriviaLogin = LogicManager.Instance.GetCurrentGUI() as GUIJalriviaLogin;

        if (!CheckJalriviaAccountConfirm(jalriviaLogin.EXT_EmailInput.value, jalriviaLogin.EXT_PassInput.value, jalriviaLogin.EXT_PassConfirmInput.value))
        {
            return;
        }

        Http.Instance.Send(new JalriviaJoin(SystemInfo.deviceUniqueIdentifier, jalriviaLogin.EXT_EmailInput.value, jalriviaLogin.EXT_PassInput.value, usetoken ? GetUserToken() : string.Empty));
    }

    /// <summary>
    /// 이메일 계정 로그인
    /// </summary>
    public void JalriviaAccountLogin(bool usetoken = false)
    {
        GUIJalriviaLogin jalriviaLogin = LogicManager.Instance.GetCurrentGUI() as GUIJalriviaLogin;

        // The password is passed as its own confirmation, so the match check passes and only the
        // email and length rules apply.
        if (!CheckJalriviaAccountConfirm(jalriviaLogin.EXT_EmailInput.value, jalriviaLogin.EXT_PassInput.value, jalriviaLogin.EXT_PassInput.value))
        {
            return;
        }

        // Set before sending so a later LoginUSNCheck in the lobby reports BANDAINAMCO in
        // AccountChange.
        LoginType = E_LoginType.BANDAINAMCO;

        Http.Instance.Send(new JalriviaLogin(SystemInfo.deviceUniqueIdentifier, jalriviaLogin.EXT_EmailInput.value, jalriviaLogin.EXT_PassInput.value, usetoken ? GetUserToken() : string.Empty));
    }

    /// <summary>
    /// 패킷 체크 결과 BDToken 값 USN 값
    /// </summary>
    public void LoginUSNCheck(string BDToken, string USN, bool IsAccount, bool IsError119)
    {
        GameLogicIElement gameLogic = LogicManager.Instance.GetCurrentLogic();

        // Outside the lobby this is a login: token and USN are kept for SendAddNickName, and an
        // existing account is saved and logged in while a new one goes to nickname entry.
        if (!Game.SceneBase.IsInLobby)
        {
            BdAccessTokenTemp = BDToken;
            USNTemp = USN;

            if (IsAccount)
            {
                SaveData.Instance.SetString(LoginPacket.BD_ACCESS_TOKEN, BDToken);
                SaveData.Instance.SetString(LoginPacket.US_NUMBER, USN);
                UnLockUI();
                AccountLogin();
            }
            else
            {
                GetNickname();
            }
        }
        else
        {
            // In the lobby this is an account change: unless IsError119 is set, the returned USN
            // must equal the saved one, or the change is refused with a message.
            if (!IsError119)
            {
                string savedUsn = SaveData.Instance.GetString(LoginPacket.US_NUMBER, string.Empty);
                if (savedUsn != USN)
                {
                    MessageBox.ShowConfirm(GameText.GetText(200045));
                    UnLockUI();
                    return;
                }
            }

            SaveData.Instance.SetString(LoginPacket.BD_ACCESS_TOKEN, BDToken);
            SaveData.Instance.SetString(LoginPacket.US_NUMBER, USN);
            UnLockUI();
            Http.Instance.Send(new AccountChange((int)LoginType, USN));
        }
    }

    /// <summary>
    /// 세이브파일에 담긴 유저 토큰 불러오기
    /// </summary>
    public static string GetUserToken()
    {
        string token = SaveData.Instance.GetString(LoginPacket.BD_ACCESS_TOKEN, string.Empty);
        return token;
    }

    /// <summary>
    /// 계정 로그인
    /// </summary>
    public void AccountLogin()
    {
        string token = GetUserToken();
        // AccountID falls back to 0 when nothing is saved.
        Http.Instance.AccountID = SaveData.Instance.GetInt(LoginPacket.ACCOUND_ID, 0);

        // With no saved token the player picks a login method; otherwise PreAuth is sent with the
        // saved token.
        if (string.IsNullOrEmpty(token))
        {
            LogicManager.Instance.PushGameLogic<LogicLoginSelect>();
        }
        else
        {
            Http.Instance.Send(new PreAuth(SystemInfo.deviceUniqueIdentifier, token));
        }
    }

    /// <summary>
    /// 계정과 USN 체크에 실패
    /// </summary>
    public void LoginUSNFail()
    {
        UnLockUI();
    }

    /// <summary>
    /// 이메일 계정 체크
    /// </summary>
    public static bool CheckJalriviaAccountConfirm(string email, string password, string passwordConfirm)
    {
        if (string.IsNullOrEmpty(email))
        {
            MessageBox.ShowConfirm(GameText.GetText(200030));
            return false;
        }

        bool valueCheck = System.Text.RegularExpressions.Regex.IsMatch(email, "^([\\w-\\.]+)@((\\[[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.)|(([\\w-]+\\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\\]?)$");
        if (!valueCheck)
        {
            MessageBox.ShowConfirm(GameText.GetText(200030));
            return false;
        }

        // Password must be 4 to 16 characters long; for example abc fails and abcd passes.
        if (string.IsNullOrEmpty(password) || password.Length < 4 || password.Length > 16)
        {
            MessageBox.ShowConfirm(GameText.GetText(200031));
            return false;
        }

        if (password != passwordConfirm)
        {
            MessageBox.ShowConfirm(GameText.GetText(200032));
            return false;
        }

        return true;
    }

    /// <summary>
    /// 닉네임 전송
    /// </summary>
    public void SendAddNickName(string nickname)
    {
        // Uses the token and USN kept by LoginUSNCheck and the current LoginType, so it depends on
        // that call having run first.
        Http.Instance.Send(new AddNickName(SystemInfo.deviceUniqueIdentifier, nickname, BdAccessTokenTemp, (int)LoginType, USNTemp));
    }

    /// <summary>
    /// 계정 초기화
    /// </summary>
    public void ExitAccount(string exitReason)
    {
        // A null or empty reason is refused with a message; otherwise AccountExit is sent with the
        // saved BD token.
        if (string.IsNullOrEmpty(exitReason) || exitReason.Length < 1)
        {
            MessageBox.ShowConfirm(GameText.GetText(200020));
            return;
        }

        string token = GetUserToken();
        Http.Instance.Send(new AccountExit(token, exitReason));
    }

    /// <summary>
    /// 로그인 정보 로그로 전송
    /// </summary>
    public void SendLoginLog(string error, string tag = "")
    {
        // An empty tag becomes LoginError, and the log is sent only when a SceneManager instance
        // exists.
        if (string.IsNullOrEmpty(tag))
        {
            tag = "LoginError";
        }

        if (SceneManager.Instance != null)
        {
            Http.Instance.SendLog(tag, error);
        }
    }

}

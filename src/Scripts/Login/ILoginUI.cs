/// <summary>
/// 로그인을 진행하는 창 (GameLoginManager 가 현재 GUI 에 잠금과 구글 로그인 결과를 알린다)
/// </summary>
public interface ILoginUI
{
    void LockUI(bool lockScreen);
    void RequestPermission();
    void StartLoginGoogleGetUserCallback(bool result, string userID);
}

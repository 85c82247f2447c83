/// <summary>
/// 로비 상단 정보창에 보일 화면 (LogicMainLobby.ShowSceneInfo 에 넘기는 로직 상태 값)
/// </summary>
public static class SHOW_MAINSTAGE_TYPE
{
    public const int PRODUCT_PURCHASE_EFFECT = (int)LogicState.Market;     // 구매 연출이 끝나면 다시 상점 제목
}

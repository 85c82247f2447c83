/// <summary>
/// 상점 화면이 쓰는 공용 정의
/// </summary>
public static class GameDefine
{
    /// <summary>
    /// UIPool 에 등록하는 프리팹 풀 번호
    /// </summary>
    public static class UIPrefabTable
    {
        public const int MarketProduct = 30;    // 상점 상품 한 칸 (교환 상점은 31)
    }
}

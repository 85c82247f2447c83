namespace Game
{
    // 상점 테이블의 종류와 값 치르는 방법.
    public enum E_ShopType
    {
        MAINSHOP,
        EXCHANGE_SHOP,
    }

    public enum E_ShopPayType
    {
        MONEY,
        CARAT,
        FRIENDSHIP_POINT,
        EVENT_POINT,
        INFINITY_POINT,
        INAPP_WON,
        INAPP_DOLLAR,
    }

    /// <summary>
    /// Payment methods for gacha. These are the first three of E_ShopPayType, under the same names.
    /// </summary>
    public enum E_GachaPayType
    {
        MONEY,
        CARAT,
        FRIENDSHIP_POINT,
    }

    public enum E_GoodsType
    {
        NONE,
    }
}

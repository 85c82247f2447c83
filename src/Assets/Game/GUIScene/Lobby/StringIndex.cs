namespace Game
{
    /// <summary>
    /// 자주 쓰는 String 테이블 번호 (GUI_번호 = 번호)
    /// </summary>
    public enum StringIndex
    {
        GUI_0433 = 433,         // {0} 레벨, {1} 이름
        GUI_30301 = 30301,
        GUI_70030 = 70030,
        GUI_70031 = 70031,
        GUI_70459 = 70459,      // {0} 일
        GUI_70460 = 70460,      // {0} 시간
        GUI_70461 = 70461,      // {0} 분
        GUI_70462 = 70462,
    }
}

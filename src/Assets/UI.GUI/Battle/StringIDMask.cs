namespace Game.Battle
{
    /// <summary>
    /// StringToIDAttribute 가 가리키는 이름 목록
    /// </summary>
    public enum StringIDMask
    {
        Layer,
    }
}

namespace Game.Network.Process
{
    /// <summary>
    /// 서버가 보낸 아이템의 추가 정보 (아이템 종류별로 상속한다)
    /// </summary>
    public abstract class ItemData
    {
    }
}

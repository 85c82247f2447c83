namespace Game.Cache
{
    /// <summary>
    /// 캐시 매니저. Initializer 가 등록하며, 아직 담아 두는 것이 없다.
    /// </summary>
    public class Manager : IManager<Manager>
    {
    }
}

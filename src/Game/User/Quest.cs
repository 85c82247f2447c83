using Game.Lobby;

namespace Game.User
{
    /// <summary>
    /// 연속 조건의 퀘스트 정보
    /// </summary>
    public class Quest_1Value
    {

    }

    /// <summary>
    /// 누적 조건의 퀘스트 정보
    /// </summary>
    public class Quest_2Value
    {

    }
}

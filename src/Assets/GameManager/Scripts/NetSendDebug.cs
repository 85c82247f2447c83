using UnityEngine;

namespace Game
{
    /// <summary>
    /// 통신 디버그용 표시 컴포넌트. Initializer 가 GameManager 오브젝트에 붙인다 (찾는 곳이 없어 아무 일도 하지 않는다).
    /// </summary>
    public class NetSendDebug : MonoBehaviour
    {
    }
}

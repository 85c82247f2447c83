using UnityEngine;

namespace TORROVEL
{
    /// <summary>
    /// 장면의 화면 표시 컴포넌트: 장면 프레임(GameFrame.EXT_Display)이 장면에서 이어 받는다.
    /// 게임 코드는 이 컴포넌트의 멤버를 쓰지 않는다.
    /// </summary>
    public class Display : MonoBehaviour
    {
    }
}

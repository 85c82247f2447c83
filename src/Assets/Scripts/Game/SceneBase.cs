using UnityEngine;

namespace Game
{
    /// <summary>
    /// 씬의 루트 오브젝트에 붙는 프레임의 기본. Awake 에서 OnAwake 를 부른다.
    /// </summary>
    public abstract class SceneBase : MonoBehaviour
    {
        /// <summary>
        /// 로비 씬 안인가 (LobbyFrame 이 켜고 TitleFrame 이 끈다)
        /// </summary>
        public static bool IsInLobby = false;

        void Awake()
        {
            OnAwake();
        }

        public abstract void OnAwake();
    }
}

using UnityEngine;
using System.Collections.Generic;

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

        /// <summary>
        /// 다음 씬에서 이어서 할 컨텐츠 (type, param01, param02)
        /// </summary>
        private static readonly List<int[]> s_nextContents = new List<int[]>();

        /// <summary>
        /// 현재 씬의 프레임
        /// </summary>
        public static SceneBase Instance { get; private set; }

        public Camera GameViewCamera;
        public Camera UIViewCamera;

        /// <summary>
        /// 씬 이동 전에 다음 씬의 프레임이 이어서 할 컨텐츠를 등록한다
        /// </summary>
        public static void AddNext(int type, int param01 = 0, int param02 = 0)
        {
            s_nextContents.Add(new int[] { type, param01, param02 });
        }

        void Awake()
        {
            Instance = this;
            OnAwake();

            // 이전 씬에서 등록한 컨텐츠를 새 프레임에 넘긴다
            int[][] nexts = s_nextContents.ToArray();
            s_nextContents.Clear();
            foreach (int[] next in nexts)
            {
                OnNextContents(next[0], next[1], next[2]);
            }
        }

        public abstract void OnAwake();

        /// <summary>
        /// AddNext 로 등록된 컨텐츠로 이동 (필요한 프레임이 재정의한다)
        /// </summary>
        public virtual void OnNextContents(int type, int param01, int param02)
        {
        }
    }
}

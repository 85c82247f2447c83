/*
 * Coroutine that steps Loading forward by calling LoadNext once per frame until it returns 0 or
 * -1. It then reports through LoadEnd: failure with the last path on -1, success with an empty
 * path otherwise.
 */
using System.Collections;
using Game.Thread;

namespace Game.Battle
{
    /// IProcess 
    /// ThreadGameLoading.cs에서의 LoadingProc에 연계하여 다음 로드 동작까지 설정 시켜주다.
    public class LoadingThreadConnector : IProcess
    {
        private Loading m_parent;

        public LoadingThreadConnector(Loading parent)
        {
            m_parent = parent;
        }

        public override IEnumerator OnProcess()
        {
            int Ret = 0;
            string loadPath = string.Empty;
            while (true)
            {
                // Any value other than 0 or -1 keeps the loop going; loadPath holds whatever
                // LoadNext last wrote into it.
                Ret = m_parent.LoadNext(ref loadPath);

                /// 끝났을 때
                if(Ret == 0)
                    break;

                /// 에러날 때, 강제로 쓰레드 끝냄
                if(Ret == -1)
                    break;

                // Yields between steps so each load step runs on a separate frame.
                yield return null;
            }

            if(Ret == -1)
                m_parent.LoadEnd(false, loadPath);
            else
                m_parent.LoadEnd( true, string.Empty);
        }
    }
}

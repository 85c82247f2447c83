using UnityEngine;

namespace TORROVEL
{
    /// <summary>
    /// 씬에 하나만 있는 컴포넌트. Awake 에서 CreateInstance, OnDestroy 에서 Release 한다.
    /// </summary>
    public class SingleMonoBehaviour<T> : MonoBehaviour where T : SingleMonoBehaviour<T>
    {
        private static T m_instance = null;

        public static T Instance
        {
            get { return m_instance; }
        }

        protected void CreateInstance(T instance)
        {
            m_instance = instance;
        }

        protected void Release()
        {
            if (m_instance == this)
            {
                m_instance = null;
            }
        }
    }
}

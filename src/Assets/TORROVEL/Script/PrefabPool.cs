/*
 * Hands out instances of one prefab, reusing returned ones before making new copies, and can
 * destroy every copy it made. Callbacks run on creation, on every request and on every return;
 * with autoActivate the pool also switches the active state itself.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TORROVEL
{
    /// <summary>
    /// 프리팹 인스턴스 풀. Request 로 꺼내고 Return 으로 돌려준다.
    /// </summary>
    public class PrefabPool
    {
        public delegate void Delegate(GameObject obj);

        GameObject m_prefab;
        Delegate m_onCreate;
        Delegate m_onRequest;
        Delegate m_onReturn;
        bool m_autoActivate;

        Stack<GameObject> m_free = new Stack<GameObject>();
        /// <summary>
        /// m_all keeps every instance made, whether handed out or free, so Release can destroy all
        /// of them.
        /// </summary>
        List<GameObject> m_all = new List<GameObject>();

        /// <param name="autoActivate">꺼낼 때 켜고 돌려줄 때 끈다</param>
        public PrefabPool(GameObject prefab, Delegate onCreate, Delegate onRequest, Delegate onReturn, bool autoActivate)
        {
            m_prefab = prefab;
            m_onCreate = onCreate;
            m_onRequest = onRequest;
            m_onReturn = onReturn;
            m_autoActivate = autoActivate;
            if (autoActivate && prefab != null) prefab.SetActive(false);   // 씬에 놓인 원본은 숨겨 둔다
        }

        public GameObject Request()
        {
            GameObject obj = null;
            // Entries that Unity has already destroyed compare equal to null, so they are
            // discarded here until a live one turns up or the stack is empty.
            while (m_free.Count > 0 && obj == null)
            {
                obj = m_free.Pop();
            }

            if (obj == null)
            {
                obj = GameObject.Instantiate(m_prefab) as GameObject;
                m_all.Add(obj);
                if (m_onCreate != null)
                {
                    m_onCreate(obj);
                }
            }

            if (m_autoActivate)
            {
                obj.SetActive(true);
            }
            if (m_onRequest != null)
            {
                m_onRequest(obj);
            }
            return obj;
        }

        public void Return(GameObject obj)
        {
            // Returning the same object twice is ignored, so it cannot later be handed out to two
            // callers.
            if (obj == null || m_free.Contains(obj))
            {
                return;
            }

            if (m_onReturn != null)
            {
                m_onReturn(obj);
            }
            if (m_autoActivate)
            {
                obj.SetActive(false);
            }
            m_free.Push(obj);
        }

        /// <summary>
        /// 만든 인스턴스를 모두 지운다
        /// </summary>
        public void Release()
        {
            foreach (var obj in m_all)
            {
                if (obj != null)
                {
                    GameObject.Destroy(obj);
                }
            }
            // Both collections are emptied so the next Request builds a fresh copy.
            m_all.Clear();
            m_free.Clear();
        }
    }
}

/*
 * Gives each manager type its own static Instance, created with new Type() when the closed generic
 * type loads and replaced by GameManager.Add through SetInstance. TopManager links the manager to
 * its GameManager, and MyObject lazily caches that manager's GameObject, so it needs TopManager
 * set first.
 */
using UnityEngine;

namespace Game
{
    public class IManager<Type> : IInterface where Type : class, new()
    {
        public GameManager TopManager
        {
            get { return m_gameManager; }
            set { m_gameManager = value; }
        }

        protected GameObject MyObject
        {
            get
            {
                if (m_myObject == null)
                {
                    m_myObject = TopManager.gameObject;
                }

                return m_myObject;
            }
        }

        static Type m_instance = new Type();
        GameManager m_gameManager;
        GameObject m_myObject;


        public static Type Instance
        {
            get { return m_instance; }
        }

        public static void DisPose()
        {
            m_instance = null;
        }

        public void SetInstance(Type inst)
        {
            m_instance = inst;
        }
    }
}

/*
 * Drives a list of IInterface managers from one Unity object, forwarding FixedUpdate, Update and
 * application pause to each in the order they were added. Add is the registration point that makes
 * a manager the static Instance, and Destroy ends and clears them all.
 */
using UnityEngine;
using System.Collections.Generic;
using Game;

namespace Game
{
    public class GameManager : MonoBehaviour
    {
        public List<IInterface> Managers
        {
            get { return m_managers; }
        }

        List<IInterface> m_managers = new List<IInterface>();

        /// <summary>
        /// Calls OnEnd on each manager in registration order, then empties the list so later frame
        /// calls reach no manager.
        /// </summary>
        public void Destroy()
        {
            foreach (var cur in Managers)
            {
                cur.OnEnd();
            }

            Managers.Clear();
        }

        public void FixedUpdate()
        {
            foreach (var cur in m_managers)
            {
                cur.OnFixedUpdate();
            }
        }

        public void Update()
        {
            foreach (var cur in m_managers)
            {
                cur.OnUpdate();
            }
        }

        void OnApplicationPause(bool focus)
        {
            foreach (var cur in m_managers)
            {
                cur.OnApplicationPause(focus);
            }
        }

        /// <summary>
        /// Creates the manager and makes it the static Instance, replacing the one IManager creates
        /// on type load; TopManager is set before OnBegin, so MyObject already works there.
        /// </summary>
        public Type Add<Type>() where Type : IManager<Type>, new()
        {
            var instance = new Type();
            instance.SetInstance(instance);

            instance.TopManager = this;
            instance.OnBegin();
            m_managers.Add(instance);

            return instance;
        }
    }
}

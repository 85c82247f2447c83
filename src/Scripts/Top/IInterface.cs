/*
 * Base of every manager with empty virtual lifecycle hooks, so a subclass overrides only the calls
 * it needs; GameManager drives the begin, end, update and pause hooks.
 */
using UnityEngine;

namespace Game
{
    public class IInterface
    {
        public virtual void OnBegin()
        {
        }

        public virtual void OnFixedUpdate()
        {
        }

        public virtual void OnUpdate()
        {
        }

        public virtual void OnApplicationPause(bool IsPause)
        {
        }

        public virtual void OnEnd()
        {
        }

        public virtual void OnPrevScene()
        {
        }

        public virtual void OnNextScene()
        {
        }
    }
}

/*
 * Plays a named clip on the object's own Animation and calls the end callback once, passing the
 * object. The callback fires when the clip stops, fails to start, or when there is no Animation
 * component. Play arms the state, Update polls until playback ends, and End clears the callback
 * before calling it.
 */
using System;
using UnityEngine;

namespace Game.Battle
{
    /// <summary>
    /// 같은 오브젝트의 Animation 을 틀고, 끝나면 콜백(오브젝트를 넘긴다)을 한 번 부른다.
    /// </summary>
    public class AnimationEnd : MonoBehaviour
    {
        private Animation m_animation;
        private Action<GameObject> m_endCallBack;
        private bool m_isPlaying = false;

        void Awake()
        {
            m_animation = GetComponent<Animation>();
        }

        public void Play(string animationName, Action<GameObject> endCallBack)
        {
            m_endCallBack = endCallBack;
            m_isPlaying = true;

            // A missing component or a clip that won't start ends at once, so the callback still
            // fires.
            if (m_animation == null || !m_animation.Play(animationName))
                End();
        }

        void Update()
        {
            if (!m_isPlaying)
                return;

            if (m_animation == null || !m_animation.isPlaying)
                End();
        }

        private void End()
        {
            m_isPlaying = false;
            Action<GameObject> callBack = m_endCallBack;
            m_endCallBack = null;
            if (callBack != null)
                callBack(gameObject);
        }
    }
}

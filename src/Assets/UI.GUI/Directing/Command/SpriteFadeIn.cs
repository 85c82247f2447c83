/*
 * Directing step that takes a UI widget from fully opaque to fully transparent over the fade time,
 * two seconds unless given, and then deactivates it.
 */
using UnityEngine;

namespace Game.Battle
{
	using Game.Directing;

    public class SpriteFadeIn : Game.Directing.IElement
    {
        UIWidget m_Target;
        float m_fadeinTime = 2.0f;

        /// <summary>
        /// Leaves the target null, so OnUpdate ends the step immediately.
        /// </summary>
        public SpriteFadeIn()
        {

        }

        public SpriteFadeIn(UIWidget target)
        {
            m_Target = target;
        }

        public SpriteFadeIn(UIWidget target, float time)
        {
            m_Target = target;
            m_fadeinTime = time;
        }

        public override void OnCreate()
        {
        }

        public override void OnBegin()
        {
            if (null == m_Target)
                return;
            m_Target.alpha = 1.0f;
        }

        public override void OnEnd()
        {
        }

        public override E_Result OnUpdate()
        {
            if (null == m_Target)
                return E_Result.End;

            // e.g. 0.5 s into a 2 s fade gives alpha 0.75.
            float t = Time.time - m_beginTime;
            float lerp = t / m_fadeinTime;
            if (lerp >= 1.0f)
            {
                m_Target.alpha = 0.0f;
                m_Target.gameObject.SetActive(false);

                return E_Result.End;
            }

            m_Target.alpha = 1.0f - lerp;

            return E_Result.Progress;
        }
    }
}

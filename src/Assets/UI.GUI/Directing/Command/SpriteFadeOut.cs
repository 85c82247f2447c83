/*
 * Directing step that activates a UI widget at alpha 0 and raises its alpha linearly to 1 over the
 * fade time, two seconds by default. The widget stays visible afterwards.
 */
using UnityEngine;

namespace Game.Battle
{
	using Game.Directing;

    public class SpriteFadeOut : Game.Directing.IElement
    {
        UIWidget m_Target;

        float m_fadeoutTime = 2.0f;

        public SpriteFadeOut()
        {

        }

        public SpriteFadeOut(UIWidget target)
        {
            m_Target = target;
        }

        public SpriteFadeOut(UIWidget target, float time)
        {
            m_Target = target;
            m_fadeoutTime = time;
        }

        public override void OnCreate()
        {
        }

        public override void OnBegin()
        {
            if (null == m_Target)
                return;
            m_Target.gameObject.SetActive(true);
            m_Target.alpha = 0.0f;
        }

        public override void OnEnd()
        {
        }

        public override E_Result OnUpdate()
        {
            // Also covers the parameterless constructor, whose target stays null.
            if (null == m_Target)
                return E_Result.End;


            // e.g. 1.5 s into a 2 s fade gives alpha 0.75; the final frame forces exactly 1.
            float t = Time.time - m_beginTime;
            float lerp = t / m_fadeoutTime;
            if (lerp >= 1.0f)
            {    
                m_Target.alpha = 1.0f;
                return E_Result.End;
            }

            m_Target.alpha = lerp;

            return E_Result.Progress;
        }
    }
}

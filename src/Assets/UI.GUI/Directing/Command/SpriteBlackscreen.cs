/*
 * Directing step that shows a UI widget fully opaque as soon as the step is created, then holds it
 * for the given number of seconds. It never hides the widget itself.
 */
using UnityEngine;
using Game.Directing;

namespace Game.Battle
{
    public class SpriteBlackscreen : Game.Directing.IElement
    {
        float m_waitTime;

        UIWidget m_Target;

        public SpriteBlackscreen(UIWidget target, float time)
        {
            m_Target = target;
            m_waitTime = time;
        }

        public override void OnCreate()
        {
            // With no widget nothing is shown, and OnUpdate ends the step at once.
            if (null == m_Target)
                return;
            m_Target.gameObject.SetActive(true);
            m_Target.alpha = 1.0f;
        }

        public override void OnBegin()
        {
        }

        public override void OnEnd()
        {
        }

        public override E_Result OnUpdate()
        {
            if (null == m_Target)
                return E_Result.End;

            return (Time.time - m_beginTime) >= m_waitTime ? E_Result.End : E_Result.Progress;
        }
    }
}

/*
 * Directing step that holds the battle time scale at a given value for a length of real seconds,
 * then asks LogicPlayOption to restore the previous scale.
 */
using UnityEngine;

namespace Game.Battle
{
    using Game.Directing;

    public class TimeScaleDirecting : Game.Directing.IElement
    {
        float m_length = 0;
        float m_scale = 1.0f;

        float m_startTime = 0.0f;

        public TimeScaleDirecting(float length, float scale)
        {
            m_length = length;
            m_scale = scale;
        }

        public override void OnCreate()
        {
        }

        public override void OnBegin()
        {
            // Real time since startup ignores the time scale, so the step lasts the same
            // wall-clock time whatever scale it sets.
            m_startTime = Time.realtimeSinceStartup;
        }

        public override void OnEnd()
        {
        }

        public override E_Result OnUpdate()
        {
            if(Time.realtimeSinceStartup - m_startTime >= m_length)
            {
                LogicPlayOption playOption = IManager<LogicManager>.Instance.Get<LogicPlayOption>();
                playOption.RestoreScale();

                return E_Result.End;
            }
            
            // The scale is reapplied every update, so it stays at m_scale for the whole step; e.g.
            // length 1 and scale 0.3 give one real second of slow motion.
            LogicPlayOption option = IManager<LogicManager>.Instance.Get<LogicPlayOption>();
            option.ChangeScale(m_scale);

            return E_Result.Progress;
        }
    }
}

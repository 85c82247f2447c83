/*
 * Directing step that only holds the sequence until waitTime seconds of Time.time have passed
 * since it began.
 */
using UnityEngine;
using Game.Directing;

namespace Game.Battle
{
    public class ObjectWait : Game.Directing.IElement
    {
        float m_waitTime;

        public ObjectWait(float waitTime)
        {
            m_waitTime = waitTime;
        }

        public override void OnCreate()
        {
        }

        public override void OnBegin()
        {
        }

        public override void OnEnd()
        {
        }

        public override E_Result OnUpdate()
        {
            // A waitTime of zero or less ends on the first update.
            return (Time.time - m_beginTime) >= m_waitTime ? E_Result.End : E_Result.Progress;
        }

    }
}

/*
 * Directing step that places an object at a start point when it begins. It then moves the object
 * in a straight line to an end point over moveTime seconds of Time.time, counted from m_beginTime,
 * and finishes by snapping it onto the end point.
 */
using UnityEngine;
using Game.Directing;

namespace Game.Battle
{
    public class ObjectMove : Game.Directing.IElement
    {
        GameObject m_moveObject;

        Vector2 m_start = Vector2.zero;
		Vector2 m_end = Vector2.zero;
		float m_moveTime;

		bool m_IsStart = false;

        E_Result m_result = E_Result.Progress;

		public ObjectMove( GameObject moveObject, Vector2 start, Vector2 end, float moveTime )
        {
			m_moveObject = moveObject;

			m_start = start;
			m_end = end;
			m_moveTime = moveTime;
		}

        public override void OnCreate()
        {
        }

        public override void OnBegin()
        {
            m_moveObject.transform.position = m_start;

			m_IsStart = true;
		}

        public override void OnEnd()
        {
        }

        public override E_Result OnUpdate()
        {
            if ( m_result == E_Result.End )
			{
                return m_result;
			}

            // Until OnBegin has run, the object stays put and the step reports Progress.
            if (m_IsStart == false) return E_Result.Progress;
            float t = Time.time - m_beginTime;
            // e.g. 0.3 s into a 1.2 s move gives 0.25, a quarter of the way; positions are
            // Vector2, so z becomes 0.
            float lerp = t / m_moveTime;
            if (lerp >= 1.0f)
            {
                m_moveObject.transform.position = m_end;
                return E_Result.End;
            }

            m_moveObject.transform.position = Vector2.Lerp(m_start, m_end, lerp);

            return E_Result.Progress;

		}

    }
}

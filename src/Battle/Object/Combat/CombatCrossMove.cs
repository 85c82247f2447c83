/*
 * Directing step that plays the "cross" animation and, once it ends, slides the actor horizontally
 * from start to end over endTime seconds. Until that animation's end callback calls StartMove,
 * OnUpdate keeps reporting Progress. When the rate reaches 1, it snaps the actor to the end
 * position, runs endProc and reports End.
 */
using UnityEngine;
using Game;
using Game.Battle;
using Game.Directing;
using Game.Renderer;
using Game.Effect;

namespace Game.Battle
{
    public class CombatCrossMove : Directing.IElement
    {
        Actor m_actor;
		System.Action m_endProc;

        float m_startTime, m_endTime;
		bool m_IsStartUpdate;

        Vector2 m_startPosition = Vector2.zero;
        Vector2 m_endPosition = Vector2.zero;
        Directing.IElement.E_Result m_result = Directing.IElement.E_Result.Progress;

        public CombatCrossMove(Actor actor, float endTime, Vector2 start, Vector2 end, System.Action endProc)
        {
            m_actor = actor;
            m_startPosition = start;
            m_endPosition = end;
            // Keeps the target at the start's height, so the motion is purely horizontal.
            m_endPosition.y = m_startPosition.y;

            m_endTime = endTime;
			m_endProc = endProc;
        }

        public override void OnCreate() { }

        public override void OnBegin()
        {
			CombatUtility.ChangeState(m_actor, "cross", StartMove);
        }

        public override void OnEnd()
        { }

        public override Directing.IElement.E_Result OnUpdate()
        {
            if (m_IsStartUpdate == false)
            { return Directing.IElement.E_Result.Progress; }

            // Elapsed time over duration: endTime 0.4 with 0.1 seconds elapsed gives 0.25, a
            // quarter of the way.
            float rate =((Time.time - m_startTime) / m_endTime);

            if (rate >= 1.0f)
            {
                m_result = Directing.IElement.E_Result.End;
                // Clearing the flag stops endProc from running again on later updates.
                m_IsStartUpdate = false;

                m_actor.View.Current.Position = m_endPosition;

				if (m_endProc != null)
					m_endProc();

                return m_result;
            }

            Vector2 target = Vector2.Lerp(m_startPosition, m_endPosition, rate);
            m_actor.View.Current.Position = target;

            return m_result;
        }

        private void StartMove()
        {
            m_startTime = Time.time;
            m_IsStartUpdate = true;
        }
    }
}

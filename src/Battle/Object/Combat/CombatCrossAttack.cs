/*
 * Attack that, on the "a" key, runs the start procedure and then slides the actor horizontally
 * from start to end over endTime seconds. It does not call the end procedure at once. The end
 * procedure runs when the slide completes, and only then does OnUpdate report End.
 */
using UnityEngine;

namespace Game.Battle
{
	public class CombatCrossAttack : CombatAttack
	{
		private float m_startTime;
		private float m_endTime;

		private bool m_IsStartUpdate;

		private Vector2 m_startPosition = Vector2.zero;
		private Vector2 m_endPosition = Vector2.zero;

		public CombatCrossAttack(Actor actor, Game.Table.Action action, System.Action attackStartProcedure, System.Action attackEndProcedure, float endTime, Vector2 start, Vector2 end) 
			: base(actor, action, attackStartProcedure, attackEndProcedure)
		{
			m_actor = actor;
			m_startPosition = start;
			m_endPosition = end;
            // The end point's y is forced to the start's, so the slide stays horizontal.
            m_endPosition.y = m_startPosition.y;

			m_endTime = endTime;
		}

        protected override void NextStepProcess()
        {
            if (m_attackStartProcedure != null)
            {
                m_attackStartProcedure();
            }

            StartMove();
        }

		public override Directing.IElement.E_Result OnUpdate()
		{
			if (m_IsStartUpdate == false)
			{ return Directing.IElement.E_Result.Progress; }

			// Overwrites any End set by the base EndAttack when the animation finishes, so
			// completion depends on the slide alone.
			m_result = Directing.IElement.E_Result.Progress;

			// For example, endTime 0.5 with 0.25 seconds elapsed gives rate 0.5, the midpoint of
			// the slide.
			float rate = ((Time.time - m_startTime) / m_endTime);

			if (rate >= 1.0f)
			{
				m_result = Directing.IElement.E_Result.End;
				m_IsStartUpdate = false;

				m_actor.View.Current.Position = m_endPosition;

                if(m_attackEndProcedure != null)
                {
                    m_attackEndProcedure();
                }

				return m_result;
			}

			Vector2 target = Vector2.Lerp(m_startPosition, m_endPosition, rate);
			m_actor.View.Current.Position = target;

			return Directing.IElement.E_Result.Progress;
		}

		private void StartMove()
		{
			m_startTime = Time.time;
			m_IsStartUpdate = true;
		}
	}
}

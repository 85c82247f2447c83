/*
 * Directing step that moves the actor from its position at begin time to the target over movetime
 * seconds. It uses a MoveObject with height 0 and reports End once that object's Update returns
 * false. No animation is played here.
 */
using UnityEngine;
using Game;
using Game.Battle;
using Game.Directing;
using Game.Renderer;
using Game.Effect;

namespace Game.Battle
{
	public class ActorMove : Game.Directing.IElement
	{
		Actor m_actor;
		E_Direction m_direction;
		Vector3 m_targetPosition = Vector2.zero;

		float m_moveTime = 0.25f;
		MoveObject m_moveObject;

		public ActorMove(Actor actor, E_Direction direction, Vector3 targetPosition, float movetime = 0.25f)
		{
			m_actor = actor;
			m_direction = direction;
			m_targetPosition = targetPosition;
			m_moveTime = movetime;
		}

		public override void OnCreate() { }

		public override void OnBegin()
		{
			// Height is 0 here, against ActorJumpMove's default of 50.
			m_moveObject = new MoveObject(m_actor.View.Current, m_moveTime, 0f, m_actor.View.GetPosition(), m_targetPosition, m_actor.DirectionValue);
			m_moveObject.Start();
		}

		public override void OnEnd()
		{ }

		public override Directing.IElement.E_Result OnUpdate()
		{
			if (m_moveObject.Update())
				return Game.Directing.IElement.E_Result.Progress;
			else
				return Game.Directing.IElement.E_Result.End;
		}
	}
}

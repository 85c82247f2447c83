/*
 * Directing step for a jump. OnBegin builds a MoveObject from the actor's current view position to
 * the target with the given duration and height, starts it and plays the "jump-ing" animation.
 * OnUpdate advances the MoveObject each frame and reports End once its Update returns false.
 */
using UnityEngine;
using Game;
using Game.Battle;
using Game.Directing;
using Game.Renderer;
using Game.Effect;

namespace Game.Battle
{
	public class ActorJumpMove : Game.Directing.IElement
	{
		Actor m_actor;
		E_Direction m_direction;
		Game.Table.Action m_action;

		Vector3 m_targetPosition = Vector2.zero;
		/// <summary>
		/// These defaults match the constructor's optional parameters: 0.25 seconds and a height of
		/// 50.
		/// </summary>
		float m_moveTime = 0.25f;
		float m_height = 50f;
		private Game.Renderer.MoveObject m_moveObject;

		public ActorJumpMove(Actor actor, Game.Table.Action action, E_Direction direction, Vector3 targetPosition, float movetime = 0.25f, float height = 50f)
		{
			m_actor = actor;
			m_action = action;
			m_direction = direction;
			m_targetPosition = targetPosition;
			m_moveTime = movetime;
			m_height = height;
		}

		public override void OnCreate() { }

		public override void OnBegin()
		{		
			// The start point is read at begin time, not at construction, so the jump starts
			// wherever the actor stands when the step runs.
			m_moveObject = new MoveObject(m_actor.View.Current, m_moveTime, m_height, m_actor.View.GetPosition(), m_targetPosition, m_actor.DirectionValue);
			m_moveObject.Start();

			AnimationControl animationControl = m_actor.GetElement<AnimationControl>();
			animationControl.Play("jump-ing");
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

/*
 * Directing step that starts the named animation on the actor through its AnimationControl and
 * then finishes on its first update.
 */
using UnityEngine;

namespace Game.Battle
{
	public class ActorAnimationChange : Game.Directing.IElement
	{
		Actor m_actor;
		string m_name = string.Empty;

		public ActorAnimationChange(Actor actor, string name)
		{
			m_actor = actor;
			m_name = name;
		}

		public override void OnCreate() { }

		public override void OnBegin()
		{
			AnimationControl animationControl = m_actor.GetElement<AnimationControl>();
			animationControl.Play(m_name);
		}

		public override void OnEnd()
		{ }

		/// <summary>
		/// Ends at once without waiting for the animation; ActorAnimation is the variant that waits
		/// for the end callback.
		/// </summary>
		public override Directing.IElement.E_Result OnUpdate()
		{
			return Game.Directing.IElement.E_Result.End;
		}
	}
}

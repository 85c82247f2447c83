/*
 * Directing step that plays the named animation and stays in Progress until AnimationControl calls
 * EndAnimation when the animation ends. If that callback never comes, the step does not finish.
 */
using UnityEngine;

namespace Game.Battle
{
    public class ActorAnimation : Directing.IElement
    {
        Actor m_actor;
        string m_name = string.Empty;
		Directing.IElement.E_Result m_result = Directing.IElement.E_Result.Progress;

        public ActorAnimation(Actor actor, string name)
        {
            m_actor = actor;
            m_name = name;
        }

        public override void OnCreate() { }

        public override void OnBegin()
        { 
            AnimationControl animationControl = m_actor.GetElement<AnimationControl>();
			animationControl.Play(m_name, EndAnimation);
        }

        public override void OnEnd() { }

        public override Directing.IElement.E_Result OnUpdate()
        {
			return m_result;
		}

		/// <summary>
		/// Passed as the end callback in OnBegin; from then on OnUpdate reports End.
		/// </summary>
		private void EndAnimation()
		{
			m_result = Directing.IElement.E_Result.End;
		}
    }
}

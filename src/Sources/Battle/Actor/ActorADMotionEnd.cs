/*
 * Directing step that returns the actor to its "idle" animation. OnBegin already marks the result
 * End, so the step finishes on its first update. Unlike ActorAnimation, it does not wait for an
 * end callback.
 */
using UnityEngine;

namespace Game.Battle
{
	//모션 끝
    public class CombatMotionEnd : Game.Directing.IElement
    {
        Actor m_actor;
		Directing.IElement.E_Result m_result = Directing.IElement.E_Result.Progress;

		public CombatMotionEnd(Actor actor)
        {
            m_actor = actor;
        }

        public override void OnCreate() { }

        public override void OnBegin()
        {
            AnimationControl animationControl = m_actor.GetElement<AnimationControl>();
            animationControl.Play("idle");
			
			m_result = Directing.IElement.E_Result.End;
        }

        public override void OnEnd()
        { }
        public override Directing.IElement.E_Result OnUpdate()
		{ return m_result; }
    }
}

/*
 * Directing step for an attack's wind-up: it plays the action's ready animation and ends when that
 * animation calls back. A missing actor or action, an empty animation name or a failed start ends
 * the step immediately, so the sequence moves on.
 */
using UnityEngine;

namespace Game.Battle
{
    //준비동작 상테 
    public class CombatAttackReady : Directing.IElement
    {
        Actor m_actor;
        Game.Table.Action m_action;

        Directing.IElement.E_Result m_result = Directing.IElement.E_Result.Progress;

        public CombatAttackReady(Actor actor, Game.Table.Action action)
        {
            m_actor = actor;
            m_action = action;
        }

        public override void OnCreate() { }

        public override void OnBegin()
        {
			if(m_actor == null || m_action == null)
			{ EndState(); return; }

            if (string.IsNullOrEmpty(m_action.ReadyAnimation))
            {
                EndState();
                return;
            }

			// ChangeState returns false when the actor has no AnimationControl or Play fails; the
			// step then ends here instead of waiting on the callback.
			bool result = CombatUtility.ChangeState(m_actor, m_action.ReadyAnimation, EndState);

			if (result == false)
				EndState();
        }

        public override void OnEnd()
        { }
     
		public override Directing.IElement.E_Result OnUpdate()
		{ return m_result; }

		private void EndState()
		{ m_result = Directing.IElement.E_Result.End; }
    }
}

/*
 * Directing step for a basic attack. OnBegin plays the action's attack animation and listens to
 * its text keys, and the "a" key runs the start procedure, then the end procedure. When the
 * animation finishes, EndAttack unhooks the listener and marks the step finished, which OnUpdate
 * reports. Subclasses change what the "a" key does by overriding NextStepProcess.
 */
using UnityEngine;

namespace Game.Battle
{
    public class CombatAttack : Directing.IElement
    {
        //--------------------------------------------------------------------
        protected Actor m_actor;
        protected System.Action m_attackEndProcedure;
        protected System.Action m_attackStartProcedure;            //스템프에서 사용하는 공격시작시의 프로시져
        protected Game.Table.Action m_action;
        /// <summary>
        /// Set once the "a" key has been handled, so EndAttack knows whether the attack procedures
        /// still have to run.
        /// </summary>
        protected bool m_executedTrigger = false;

        protected Directing.IElement.E_Result m_result = Directing.IElement.E_Result.Progress;

        public CombatAttack(Actor actor, Game.Table.Action action, System.Action attackStartProcedure, System.Action attackEndProcedure)
        {
            //액션 공격모션 각 모션의 공격 프로시져를 콜백으로 받아옴.
            m_actor = actor;
            m_action = action;

			m_attackEndProcedure = attackEndProcedure;
            m_attackStartProcedure = attackStartProcedure;
        }

        public override void OnCreate() { }

        public override void OnBegin()
        {
            CombatUtility.ChangeState(m_actor, m_action.ActionAnimation, EndAttack);
            m_actor.View.Current.TextKey.Trigger += ProcessKey;
        }

        public override void OnEnd()
        { }

		//---------------------------------------게임 메인
        public override Directing.IElement.E_Result OnUpdate()
        { return m_result; }
        //---------------------------------------게임 메인

		//--------------------------------------------------프로세스
		private void EndAttack()
		{
			// If the animation ended without an "a" key, the key is simulated so the procedures
			// still run. The method then re-enters, and the second pass sees the flag set and goes
			// on to cleanup.
			if(m_executedTrigger == false)
			{
				ProcessKey("a", 0, 0f, string.Empty);

				EndAttack();

				return;
			}

			// Unsubscribing stops keys from later animations on this view from re-running this
			// attack's procedures.
			m_actor.View.Current.TextKey.Trigger -= ProcessKey;

			m_result = Directing.IElement.E_Result.End;
		}

		public void ProcessKey(string name, int intKey, float floatKey, string stringKey)
        {
            if (name == "a")
            {
                m_executedTrigger = true;

                NextStepProcess();
            }
        }

        /// <summary>
        /// The start procedure always runs before the end procedure; either one may be null.
        /// </summary>
        protected virtual void NextStepProcess()
        {
            if(m_attackStartProcedure != null)
            {
                m_attackStartProcedure();
            }
			
            ExecuteCallback();
        }

        protected void ExecuteCallback()
        {
            //콜백함수가 등록되어있을 경우에
            if (m_attackEndProcedure == null)
            { return; }

			m_attackEndProcedure();
		}
    }
}

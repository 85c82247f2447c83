/*
 * Stamp attack motion: on the "a" key it runs the start procedure, then replays the action's
 * attack animation without a callback and marks itself finished.
 */
using UnityEngine;

namespace Game.Battle
{
	public class CombatStampAttackMotion : CombatAttack
	{
		public CombatStampAttackMotion(Actor actor, Game.Table.Action action, System.Action attackStartProcedure)
			: base(actor, action, attackStartProcedure, null)
		{
			m_actor = actor;
			m_action = action;
		}

		protected override void NextStepProcess()
		{
			// Installed here because the constructor passes null, so the base ExecuteCallback
			// calls ChangeStamp.
			m_attackEndProcedure = ChangeStamp;
			base.NextStepProcess();
		}

		private void ChangeStamp()
		{
			CombatUtility.ChangeState(m_actor, m_action.ActionAnimation, null);

			m_result = Directing.IElement.E_Result.End;
		}
	}
}

/*
 * Laser attack with no behavior of its own; it runs the base CombatAttack flow unchanged.
 */
using UnityEngine;

namespace Game.Battle
{
	public class CombatLaserAttack : CombatAttack
	{
		public CombatLaserAttack(Actor actor, Game.Table.Action action, System.Action attackStartProcedure, System.Action attackEndProcedure)
			: base(actor, action, attackStartProcedure, attackEndProcedure)
		{ }
	}
}

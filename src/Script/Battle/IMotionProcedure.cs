/*
 * Abstract callbacks invoked at stages of an actor's action motion: motion start and end,
 * attack-ready end, attack start and end, and targeting with the chosen actors. Unlike
 * IActionProcedure it holds no process, so each callback receives the process as a parameter.
 */
using Game.Values;
using System.Collections.Generic;

namespace Game.Battle
{
	public abstract class IMotionProcedure
	{
		protected IMotionProcedure()
		{
		}

		public abstract void OnMotionStart(GameProcess process, Actor actor, ActionSet set, TargetData targetData);

		public abstract void OnMotionEnd(GameProcess process, Actor actor, ActionSet set);

		public abstract void OnAttackReadyEnd(GameProcess process, Actor actor, ActionSet set, TargetData targetData);

		public abstract void OnAttackStart(GameProcess process, Actor actor, ActionSet set, TargetData targetData);

		public abstract void OnAttackEnd(GameProcess process, Actor actor, ActionSet set);

		public abstract void OnTargeting(GameProcess process, Actor actor, ActionSet set, List<Actor> targetList);
	}
}

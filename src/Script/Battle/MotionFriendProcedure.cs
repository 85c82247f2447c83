/*
 * Motion callbacks for friend actors. Only OnMotionEnd does work: it reports the finished action
 * set and actor back to the process through MotionEnd. Every other stage hook is empty, so normal
 * friend attacks change no camera, bubble or enable state here.
 */
using Game.Values;
using System.Collections.Generic;

namespace Game.Battle
{
	internal class MotionFriendProcedure : IMotionProcedure
	{
		public MotionFriendProcedure()
		{
		}

		public override void OnMotionStart(GameProcess process, Actor actor, ActionSet set, TargetData targetData)
		{
		}

		public override void OnMotionEnd(GameProcess process, Actor actor, ActionSet set)
		{
			ActionSet action = process.GetAction(actor.ActorType);
			process.MotionEnd(set, actor);
		}

		public override void OnAttackReadyEnd(GameProcess process, Actor actor, ActionSet set, TargetData targetData)
		{
		}

		public override void OnAttackStart(GameProcess process, Actor actor, ActionSet set, TargetData targetData)
		{
		}

		public override void OnAttackEnd(GameProcess process, Actor actor, ActionSet set)
		{
		}

		public override void OnTargeting(GameProcess process, Actor actor, ActionSet set, List<Actor> targetList)
		{
		}
	}
}

/*
 * Motion callbacks that set up and tear down the screen for a friend's skill. OnTargeting
 * increases the process's ScreenUsing counter and clears the camera background. It also shows the
 * actor's speech bubble, hides targeting and enables only the actor and its targets. OnAttackEnd
 * hides the bubble. OnMotionEnd decreases the same counter and runs the restore steps only when
 * Decrease returns false. It then always calls MotionEnd.
 */
using Game.Values;
using TORROVEL;
using System.Collections.Generic;

namespace Game.Battle
{
	internal class MotionFriendSkillProcedure : IMotionProcedure
	{
		public MotionFriendSkillProcedure()
		{
		}

		public override void OnMotionStart(GameProcess process, Actor actor, ActionSet set, TargetData targetData)
		{
		}

		public override void OnMotionEnd(GameProcess process, Actor actor, ActionSet set)
		{
			// The restore block runs only when Decrease returns false; MotionEnd below still runs
			// either way.
			if (!process.ScreenUsing.Decrease())
			{
				// Queues a camera restore event with a 0.2-second argument before the background,
				// targeting and enable states are put back.
				SingleMonoBehaviour<GameCamera>.Instance.Add<CameraRestoreEvent>(0.2f, false);
				process.Toolkit.GameCamera.RestoreBackground();
				process.Toolkit.Targetting.Show();
				set.Handler.SetEnable(true);
				set.Target.SetEnable(true);
			}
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
			process.HideSpeechBubble(actor);
		}

		public override void OnTargeting(GameProcess process, Actor actor, ActionSet set, List<Actor> targetList)
		{
			Log.Write("MOTION INCREASE");
			// This Increase pairs with the Decrease in OnMotionEnd on the same counter.
			process.ScreenUsing.Increase();
			process.Toolkit.GameCamera.ClearBackground();
			process.ShowSpeechBubble(actor);
			process.Toolkit.Targetting.Hide();
			set.Handler.SetEnable(false);
			// The acting actor is enabled after the handler group is disabled, so it stays
			// visible, but its observer is switched off.
			actor.SetEnable(true);
			actor.Observer.SetEnable(false);
			set.Target.SetEnable(false);
			// Each chosen target is re-enabled after the target group is disabled, leaving only
			// the actor and its targets active.
			foreach (Actor target in targetList)
			{
				target.SetEnable(true);
			}
		}
	}
}

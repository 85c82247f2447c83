/*
 * Starts a basic attack or a skill for an actor. It loads the skill and action table rows, picks
 * targets, reserves the expected hits per target in the actor's HitState, simulates the action,
 * then passes the motion to MotionControl with four callbacks. A skill either runs at once (simple
 * cut-in) or is queued on the directing manager behind a CombatAttackReady entry. The callbacks
 * move ActorAtkState through ATTACK_START, ATTACK_MOTION, ATTACK_END and ATTACK_NONE. When the
 * motion finishes, any hits still reserved are applied before the state is reset.
 */
using Game.SceneUtility;
using Game.Table;
using System.Collections.Generic;


namespace Game.Battle
{
	public class ActorCombat
	{
		/// <summary>
		/// Uses the unit's basic skill row, looked up with a second key of 0, and runs it with the
		/// ordinary, non-skill action and motion procedures.
		/// </summary>
		public bool PlayAttack(GameProcess process, Actor actor, ActionSet set)
		{
			int skillIndex = actor.UnitBase.Data.BasicSkillIndex;
			UnitSkill skillData = Manager.Get<UnitSkill>(new int[] { skillIndex, 0 });
			Action actionData = Manager.Get<Action>(new int[] { skillData.ActionIndex });

			// Runs before targeting, hit reservation and simulation, which all take actionData.
			actionData.SetActionData(skillData);

			ActionControl actionControl = actor.GetElement<ActionControl>();
			TargetControl targetControl = actor.GetElement<TargetControl>();

			List<Actor> targetActors = targetControl.GetBaseTarget(actor, skillData, set);

			TargetData targetData = targetControl.GetTargetPosition(actionData, targetActors);

			// Hits are reserved before Simulate and before the motion plays, so the callbacks can
			// later check the HitState tree against zero.
			SetActorHitCount(actionData, actor, targetActors);

			actionControl.Simulate(actionData, targetActors);

			PlayAttack_ActionProcess(process, actionData, actor, set, set.ActionProc, set.MotionProc, targetData,
				targetActors, fromSkill: false, bSkillCutInSimple: false);

			return true;
		}

		public bool PlaySkill(GameProcess process, UnitSkill skillData, Actor actor, ActionSet set, bool bSkillCutInSimple)
		{
			if (actor == null)
			{
				return false;
			}

			Action actionData = Manager.Get<Action>(new int[]
			{
				skillData.ActionIndex
			});
			if (skillData == null || actionData == null)
			{
				return false;
			}
			actionData.SetActionData(skillData);

			ActionControl actionControl = actor.GetElement<ActionControl>();
			TargetControl targetControl = actor.GetElement<TargetControl>();

			List<Actor> targetActors = targetControl.GetBaseTarget(actor, skillData, set);

			TargetData targetData = targetControl.GetTargetPosition(actionData, targetActors);

			SetActorHitCount(actionData, actor, targetActors);

			actionControl.Simulate(actionData, targetActors);

			// Targeting is reported to the skill motion procedure in both branches, before any
			// cut-in.
			set.SkillMotionProc.OnTargeting(process, actor, set, targetActors);

			if ( bSkillCutInSimple)
			{
				PlayAttack_ActionProcess(process, actionData, actor, set, set.SkillActionProc, set.SkillMotionProc, targetData,
				   targetActors, fromSkill: true, bSkillCutInSimple: bSkillCutInSimple);
			}
			else
			{
				// Wrapped in a delegate so the directing manager can run it together with the
				// CombatAttackReady entry.
				System.Action action = delegate ()
				{
					PlayAttack_ActionProcess(process, actionData, actor, set, set.SkillActionProc, set.SkillMotionProc, targetData,
						targetActors, fromSkill: true, bSkillCutInSimple: bSkillCutInSimple);
				};


				CombatAttackReady skillData2 = new CombatAttackReady(actor, actionData);
				// Without a directing manager, logs and returns false; the targeting, hit
				// reservation and simulation done above stay in place.
				if (IManager<Game.Directing.Manager>.Instance == null)
				{
					UnityEngine.Debug.LogError("Directing.Manager.Instance is NULL");
					return false;
				}
				IManager<Game.Directing.Manager>.Instance.AddSingle<CombatAttackReady>(skillData2, action);
			}

			return true;
		}

		public bool PlayGuard(GameProcess process, Actor actor, ActionSet set)
		{
			return true;
		}

		void PlayAttack_ActionProcess(GameProcess process, Game.Table.Action action, Actor actor, ActionSet set,
			IActionProcedure procedure, IMotionProcedure motionProc, TargetData targetData, List<Actor> targetActors,
			bool fromSkill, bool bSkillCutInSimple)
		{
			ActionControl actionControl = actor.GetElement<ActionControl>();
			MotionControl motionControl = actor.GetElement<MotionControl>();
			TargetControl targetControl = actor.GetElement<TargetControl>();

			// Marks the attack as started and passes the target data to the motion procedure.
			System.Action startAction = delegate
			{
				actor.ActorAtkState = E_ActorAttackState.ATTACK_START;
				motionProc.OnAttackStart(process, actor, set, targetData);
			};

			System.Action hitAction = delegate
			{
			};

			// Applies the action to the targets. If that empties the hit tree, the attack ends
			// here and motionEndProc skips its catch-up branch.
			System.Action endAction = delegate
			{
				actor.ActorAtkState = E_ActorAttackState.ATTACK_MOTION;
				actionControl.Apply(action, targetActors, procedure);

				HitState hitState = actor.GetElement<HitState>();
				if (hitState.GetTreeCount() == 0)
				{
					actor.ActorAtkState = E_ActorAttackState.ATTACK_END;
					motionProc.OnAttackEnd(process, actor, set);
				}
			};

			System.Action motionEndProc = delegate
			{
				HitState hitState = actor.GetElement<HitState>();
				bool bMotionEndNotTreeCountZero = false;
				// Hits still reserved while the attack has not ended means the motion finished
				// before every hit landed.
				if (hitState.GetTreeCount() != 0 && actor.ActorAtkState != E_ActorAttackState.ATTACK_END)
				{
					bMotionEndNotTreeCountZero = true;

					// Loops over a copy, so changes to HitState's tree during Apply_ do not affect
					// this loop.
					Dictionary<Actor, HitCounter> dummyTree = new Dictionary<Actor, HitCounter>(hitState.GetTree());

					foreach (var item in dummyTree)
					{

						int nHitCount = item.Value.CurIncreaseCount();
						int nHitCountMax = item.Value.TotalCount;

						// Applies each target's missing hits. For example, a current count of 2
						// against a total of 5 applies three more times.
						for (int count = nHitCount; count < nHitCountMax; ++count)
						{
							actionControl.Apply_(action, item.Key, procedure);
						}
					}

					actor.ActorAtkState = E_ActorAttackState.ATTACK_END;
					motionProc.OnAttackEnd(process, actor, set);
				}

				// Entries left after catch-up are only logged; the reset below runs regardless.
				if (hitState.GetTreeCount() != 0)
				{
					int error = hitState.GetTreeCount();
					UnityEngine.Debug.LogError(
						string.Format("motionEndProc hit Tree Error!! Must be zero CurTreeCount = {0}", error)
						);
				}

				// 모션정보 초기화
				actor.ActorAtkState = E_ActorAttackState.ATTACK_NONE;
				actionControl.Reset();

				motionProc.OnMotionEnd(process, actor, set);
			};

			// OnMotionStart fires before Play is called.
			motionProc.OnMotionStart(process, actor, set, targetData);
			motionControl.Play(action, targetActors, targetData,
				startAction, hitAction, endAction, motionEndProc,
				motionProc);
		}

		/// <summary>
		/// For every target, reserves the attack count from the "a" text keys and the hit count
		/// from the "h" text keys.
		/// </summary>
		void SetActorHitCount(Action actionData, Actor actor, List<Actor> targets)
		{
			int attackCount = GetAttackCount(actionData, actor);
			int hitCount = GetHitCount(actionData);
			// A zero or negative hit count is only logged; reservation still goes ahead with that
			// value.
			if (0 >= hitCount)
			{
				Log.Write("==== Could not find a TextKey in ======");
				Log.Write("EffectName : " + actionData.BaseEffectName);
				Log.Write("TextKey : h");
				Log.Write("=======================================");
			}

			HitState hitState = actor.GetElement<HitState>();
			foreach (Actor target in targets)
			{
				hitState.Reserve(target, attackCount, hitCount);
			}
		}

		int GetAttackCount(Action actionData, Actor actor)
		{
			int repeatCount = 0;
			int key = "a".GetHashCode();
			// Laser attacks count "a" keys on the projectile's animation; all other attacks count
			// them on the unit's action animation.
			if (actionData.Motion == E_AttackMotion.LASER)
			{
				int projectileIndex = actionData.ActionProjectileValue;
				Game.Table.Projectile projectileData = Manager.Get<Game.Table.Projectile>(new int[] { projectileIndex });
				repeatCount = TextKeyCountCacheHelperUtil.Cache(projectileData.AnimationPath
					, projectileData.AnimationName,
					"a");
			}
			else
			{
				repeatCount = TextKeyCountCacheHelperUtil.Cache(actor.UnitBase.Data.UnitPath
					, actionData.ActionAnimation,
					"a");
			}
			return repeatCount;
		}

		int GetHitCount(Action actionData)
		{
			return TextKeyCountCacheHelperUtil.Cache(actionData.BaseEffectPath, actionData.BaseEffectName, "h");
		}
	}
}

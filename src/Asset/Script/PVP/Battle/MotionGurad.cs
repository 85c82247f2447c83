/*
 * Plays a guard as a single-step directing group that switches the actor to the defence animation.
 * When that step finishes, stopEvent calls attack start, attack end, action end and motion end
 * back to back, so the caller's whole attack flow completes without a hit effect.
 */
using UnityEngine;
using Game.Table;
using Game.Effect;
using Game.Directing;
using MotionControl;
using System;

namespace Game.Battle
{
    public class MotionGurad : IMotion
    {
        public MotionGurad()
        {
        }

        public override void Play(Table.Action actionData, TargetData targetData, System.Action attackStartProc, System.Action AttackEndProc, System.Action actionEnd, System.Action motionEnd, IMotionProcedure proc)
        {
            System.Action stopEvent = () =>
            {
                attackStartProc();
                AttackEndProc();
                actionEnd();
                motionEnd();
            };

            var group = new SortGroupDirecting();
            // ガードモーション
            var guardMotion = new ActorAnimationChange(m_Actor, "defence");
            group.Add(guardMotion);

            IManager<Directing.Manager>.Instance.AddSingle(group, stopEvent);
        }
    }
}

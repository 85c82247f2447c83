/*
 * Plays a cross attack as one queued directing group. The actor switches to the cross animation,
 * and a CombatCrossAttack step uses the action data, attackStartProc and the hit-effect hook. An
 * ObjectMove step follows, then the actor moves back to its start, lands and ends the action.
 * AddMultiple runs the group with motionEnd as its completion callback, and attack end is reported
 * from the hit effect.
 */
using UnityEngine;
using System;
using Game.Table;
using Game.Effect;
using Game.Directing;
using MotionControl;

namespace Game.Battle
{
    public class MotionCross : IMotion
    {
        const float waitTime = 0.6f;

        public MotionCross()
        {
        }

        public override void Play(Table.Action actionData, TargetData targetData, System.Action attackStartProc, System.Action attackEndProc, System.Action actionEnd, System.Action motionEnd, IMotionProcedure proc)
        {
            var endPosition = targetData.movePosition;
            var targets = targetData.targets;
            
            // Adapts the hit effect's GameObject callback to the parameterless attackEndProc and
            // ignores the object.
            Action<GameObject> endHitAnimation = (obj) =>
            {
                attackEndProc();
            };

            //オブジェクトが止まったら終了
            System.Action attackProcedure = () =>
            {
                GameEffect.HitEffect(actionData.effectPlayType, m_Actor, targetData, actionData.BaseEffectPath, actionData.BaseEffectName, actionEnd, endHitAnimation);
            };
            
            var group = new SortGroupDirecting();
            var startPosition = actor.View.Current.Position;
            // The wait position is one FixedSize.Width behind the start, against MoveDirection.
            // The actor is placed there immediately, before any queued step runs, while
            // startPosition keeps the original point for the return move.
            var waitPosition = new Vector2(startPosition.x + -actor.MoveDirection * FixedSize.Width, startPosition.y);

            var changeWatAnimation = new ActorAnimationChange(m_Actor, "cross");
            group.Add(changeWatAnimation);
            
            // ジャンプ
            var moveY = new Vector2(waitPosition.x, endPosition.y);
            var jump = new CombatCrossAttack(actor, actionData, attackStartProc, attackProcedure, actionData.ActionProjectileValue, moveY, endPosition);
            group.Add(jump);
            
            m_Actor.View.Current.Position = waitPosition;
            
            var moveX_Rise = new Vector2(endPosition.x, moveY.y);
            var moveX_Down = new Vector2(FixedSize.Width*actor.MoveDirection, moveY.y);
            var riseMove = new ObjectMove(actor.View.Current.gameObject, moveX_Rise, moveX_Down, 0);
            group.Add(riseMove);

            var jumpIng = new ActorAnimationChange(m_Actor, "jump-ing");
            group.Add(jumpIng);

            var returnMove = new ActorMove(actor, actor.Direction, startPosition, 0);
            group.Add(returnMove);

            var jumpEnd = new ActorAnimationChange(m_Actor, "jump-end");
            group.Add(jumpEnd);

            var actionEndDir = new CombatMotionEnd(actor);
            group.Add(actionEndDir);

            IManager<Directing.Manager>.Instance.AddMultiple(group, motionEnd);
        }

        private Vector2 UpPosition(Vector2 start, float height)
        {
            Vector2 addHeight = Vector2.up * height;
            return start + addHeight;
        }

        private Vector2 BackCurvePosition(float dirX, Vector2 start, float length)
        {
            Vector2 jumpMove = new Vector2(dirX, 0) * length;
            return start + jumpMove;
        }
    }
}

/*
 * Plays a close-range attack in the same shape as a melee motion: jump in, land, attack through
 * CombatAttack, jump out with its own jump-start animation, land, go idle and wait. The hit effect
 * receives attackEndPross, which only calls actionEnd, and endHitAnimation, which calls
 * attackEndProc. AddMultiple calls motionEnd once the group finishes.
 */
using UnityEngine;
using System;
using Game.Table;
using Game.Directing;
using Game.Effect;
using MotionControl;

namespace Game.Battle
{
    public class MotionNearLaser : IMotion
    {
        /// <summary>
        /// 待機値
        /// </summary>
        private const float WAIT_TIME = 0.1f;

        public MotionNearLaser()
        {
        }
        
        public override void Play(Table.Action actionData, TargetData targetData, System.Action attackStartProc, System.Action attackEndProc, System.Action actionEnd, System.Action motionEnd, IMotionProcedure proc)
        {

            var endPosition = targetData.movePosition;
            var targets = targetData.targets;

            //オブジェクトが止まったら終了
            System.Action attackEndPross = () =>
            {
                actionEnd();
            };

            // Adapts the hit effect's GameObject callback to the parameterless attackEndProc and
            // ignores the object.
            Action<GameObject> endHitAnimation = (obj) =>
            {
                attackEndProc();
            };
            
            System.Action attackProcedure = () =>
            {
                GameEffect.HitEffect(actionData.effectPlayType, m_Actor, targetData, actionData.BaseEffectPath, actionData.BaseEffectName, attackEndPross, endHitAnimation);
            };

            //アニメーションの長さ取得（エフェクトがアニメーションを再生し終わるの待機時間）
            var effectTime = IManager<Effect.Manager>.Instance.GetEffectDuration(actionData.BaseEffectPath, actionData.BaseEffectName);

            var group = new SortGroupDirecting();

            // Read before the group is queued, so the jump-out step returns to the original spot.
            var startPosition = actor.View.GetPosition();

            // 近接攻撃ジャンプ接近
            var jumpStart = new ActorAnimation(actor, "jump-start");
            group.Add(jumpStart);

            //ジャンプ
            var jump = new ActorJumpMove(actor, actionData, actor.Direction, endPosition, 0.25f, 50f);
            group.Add(jump);

            var jumpEnd = new ActorAnimation(actor, "jump-end");
            group.Add(jumpEnd);

            // 攻撃
            CombatAttack attack = new CombatAttack(m_Actor, actionData, attackStartProc, attackProcedure);
            group.Add(attack);

            // 近接攻撃ジャンプ離脱
            var jumpAway = new ActorAnimation(actor, "jump-start");
            group.Add(jumpAway);

            //ジャンプ移動
            var jumpMove = new ActorJumpMove(actor, null, actor.Direction, startPosition, 0.25f, 50f);
            group.Add(jumpMove);
            
            var jumpAwayEnd = new ActorAnimation(actor, "jump-end");
            group.Add(jumpAwayEnd);            

            var changeWatAnimation = new ActorAnimationChange(actor, "idle");
            group.Add(changeWatAnimation);
            
            //待機
            ObjectWait wait = new ObjectWait(WAIT_TIME + effectTime);
            // WAIT_TIME here is 0.1, so with a 0.8 second effect the closing wait is 0.9 seconds.
            group.Add(wait);

            IManager<Directing.Manager>.Instance.AddMultiple(group, motionEnd);
        }
    }
}

/*
 * Plays a melee attack as a directing group. The steps run in order: jump-start animation, jump to
 * the target position, landing, a CombatAttack that starts the hit effect, jump back to the saved
 * start, landing, return to idle, and a closing wait. AddMultiple calls motionEnd when the group
 * finishes, and the hit effect's callbacks report action end and attack end.
 */
using Game.Directing;
using Game.Effect;
using MotionControl;
using System;

namespace Game.Battle
{
    public class MotionMelee : IMotion
    {
        /// <summary>
        /// 待機値
        /// </summary>
        private const float WAIT_TIME = 0.2f;

        public MotionMelee()
        {
        }

        public override void Play(Table.Action actionData, TargetData targetData, System.Action attackStartProc, System.Action attackEndProc, System.Action actionEnd, System.Action motionEnd, IMotionProcedure proc)
        {
            var endPosition = targetData.movePosition;
            var targets = targetData.targets;
            
            Action<UnityEngine.GameObject> endHitEffect = (obj) =>
            {
                attackEndProc();
            };

            //オブジェクトが止まったら終了
            System.Action attackProcedure = () =>
            {
                GameEffect.HitEffect(actionData.effectPlayType, m_Actor, targetData, actionData.BaseEffectPath, actionData.BaseEffectName, actionEnd, endHitEffect);
            };
            
            //アニメーションの長さ取得（エフェクトがアニメーションを再生し終わるの待機時間）
            var effectTime = IManager<Effect.Manager>.Instance.GetEffectDuration(actionData.BaseEffectPath, actionData.BaseEffectName);

            var group = new SortGroupDirecting();

            // Saved before any step runs, so the return jump lands where the actor began.
            var startPosition = actor.View.GetPosition();

            var jumpStart = new ActorAnimation(actor, "jump-start");
            group.Add(jumpStart);

            //ジャンプ
            var jump = new ActorJumpMove(actor, actionData, actor.Direction, endPosition, 0.25f, 50f);
            group.Add(jump);

            var jumpEnd = new ActorAnimation(actor, "jump-end");
            group.Add(jumpEnd);

            // 攻撃
            CombatAttack attack = new CombatAttack(actor, actionData, attackStartProc, attackProcedure);
            group.Add(attack);

            //ジャンプ移動
            var jumpMove = new ActorJumpMove(actor, null, actor.Direction, startPosition, 0.25f, 50f);
            group.Add(jumpMove);

            var jumpEnd2 = new ActorAnimation(actor, "jump-end");
            group.Add(jumpEnd2);
            
            var changeWatAnimation = new ActorAnimationChange(actor, "idle");
            group.Add(changeWatAnimation);
            
            //待機
            ObjectWait wait = new ObjectWait(WAIT_TIME + effectTime);
            // The wait covers WAIT_TIME plus the base effect's duration; for example, 0.2 + 0.8 =
            // 1.0 seconds, so the group outlasts the hit effect.
            group.Add(wait);

            IManager<Directing.Manager>.Instance.AddMultiple(group, motionEnd);
        }
    }
}

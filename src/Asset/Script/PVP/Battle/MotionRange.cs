/*
 * Plays a ranged attack. A CombatRangeAttack step calls generateEvent, which takes a hidden
 * projectile from the render pool and sends it along a curved path from the fire point to the
 * target. When the path ends, the projectile goes back to the pool and the hit effect starts. The
 * group then runs a motion-end step and a wait, and AddMultiple calls motionEnd when it finishes.
 */
using Game.Directing;
using Game.Effect;
using Game.Table;
using MotionControl;
using System;
using UnityEngine;

namespace Game.Battle
{
    public class MotionRange : IMotion
    {
        /// <summary>
        /// 待機値
        /// </summary>
        private const float WAIT_TIME = 0.2f;

        public MotionRange()
        {
        }

        public override void Play(Table.Action actionData, TargetData targetData, System.Action attackStartProc, System.Action attackEndProc, System.Action actionEnd, System.Action motionEnd, IMotionProcedure proc)
        {

            var endPosition = targetData.movePosition;
            var targets = targetData.targets;

            //プロジェクタイルデータ
            var projectileData = Table.Manager.Get<Table.Projectile>(actionData.ActionProjectileValue);
            var renderProjectile = GameRenderManager.Instance.Get<RenderProjectile>();
            
            var group = new SortGroupDirecting();

            Action<GameObject> endHitAnimation = (obj) =>
            {
                attackEndProc();
            };
            
            // The curve move is queued with Directing.Manager.Multi rather than added to the
            // group, so the group's wait of WAIT_TIME plus effect duration does not include the
            // flight time.
            var generateEvent = new System.Action(() =>
            {
                //オブジェクトが止まったら終了
                Action<GameObject> endCallBack = (obj) =>
                {
                    obj.transform.Rotate(0, 0, 0);
                    renderProjectile.Return(obj);
                    GameEffect.HitEffect(actionData.effectPlayType, m_Actor, targetData, actionData.BaseEffectPath, actionData.BaseEffectName, actionEnd, endHitAnimation);
                };

                var projectile = renderProjectile.Play(projectileData, projectileData.AnimationName, actor.DirectionValue);
                projectile.SetActive(false);

                System.Action lasetEndProcedure = () =>
                {
                    endCallBack(projectile);
                };

                // Each shot draws a value between MoveTimeMin and MoveTimeMax and a Y between YMin
                // and YMax, so repeated shots follow different curves; with float arguments
                // Random.Range can return either bound.
                var moveX = UnityEngine.Random.Range(projectileData.MoveTimeMin, projectileData.MoveTimeMax);
                var randomPointY = UnityEngine.Random.Range(projectileData.YMin, projectileData.YMax);

                var firePoint = actor.View.GetFirePoint();
                Directing.Manager.Multi(new ObjectCurveMove(projectile, moveX, randomPointY, firePoint, endPosition, lasetEndProcedure) { IsLookAtRotation = true });
            });

            //アニメーションの長さ取得（エフェクトがアニメーションを再生し終わるの待機時間）
            var effectTime = IManager<Effect.Manager>.Instance.GetEffectDuration(actionData.BaseEffectPath, actionData.BaseEffectName);

            CombatRangeAttack jump = new CombatRangeAttack(actor, actionData, attackStartProc, generateEvent);
            group.Add(jump);

            //行動終了
            var actionEndDir = new CombatMotionEnd(actor);
            group.Add(actionEndDir);

            //待機
            ObjectWait timer = new ObjectWait(WAIT_TIME + effectTime);
            group.Add(timer);

            IManager<Directing.Manager>.Instance.AddMultiple(group, motionEnd);
        }

        /// <summary>
        /// Returns true only when both EffectPath and HitEffectName have a non-zero length.
        /// </summary>
        public bool IsPlayExplosionEffect(Table.Projectile data)
        {
            if (data.EffectPath.Length <= 0 || data.HitEffectName.Length <= 0)
            {
                return false;
            }

            return true;
        }
    }
}

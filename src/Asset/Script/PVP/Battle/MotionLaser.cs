/*
 * Plays a laser attack. A CombatLaserAttack step calls generateEvent, which takes a projectile
 * from the render pool, hides it, then aims it from the fire point and shows it. The projectile's
 * callbacks start the hit effect and return the object to the pool. The group ends with a
 * motion-end step and a wait before motionEnd runs.
 */
using Game.Directing;
using Game.Effect;
using Game.Table;
using MotionControl;
using System;
using UnityEngine;

namespace Game.Battle
{
    public class MotionLaser : IMotion
    {
        /// <summary>
        /// 待機値
        /// </summary>
        private const float WAIT_TIME = 0.2f;

        public MotionLaser()
        {
        }

        public override void Play(Table.Action actionData, TargetData targetData, System.Action attackStartProc, System.Action attackEndProc, System.Action actionEnd, System.Action motionEnd, IMotionProcedure proc)
        {
            var endPosition = targetData.movePosition;
            var targets = targetData.targets;

            //プロジェクタイルデータ
            var projectileData = Table.Manager.Get<Table.Projectile>(actionData.ActionProjectileValue);
            var renderProjectile = GameRenderManager.Instance.Get<RenderProjectile>();
            // Captured by the lambdas below and assigned only inside generateEvent, so
            // lasetEndProcedure returns the right object only when it runs after generation.
            GameObject laserObject = null;

            Action<GameObject> endHitEffect = (obj) =>
            {
                attackEndProc();
            };

            //オブジェクトが止まったら終了
            System.Action attackProcedure = () =>
            {
                GameEffect.HitEffect(actionData.effectPlayType, m_Actor, targetData, actionData.BaseEffectPath, actionData.BaseEffectName, actionEnd, endHitEffect);
            };
            System.Action lasetEndProcedure = () =>
            {
                renderProjectile.Return(laserObject);
            };

            System.Action generateEvent = () =>
            {
                laserObject = renderProjectile.Play(projectileData, projectileData.AnimationName, actor.MoveDirection, attackProcedure, lasetEndProcedure);
                // Kept inactive until ObjectRotation has set its position and rotation;
                // ObjectRotation then reactivates it, and it does nothing for a null object.
                laserObject.SetActive(false);
                ObjectRotation(laserObject, endPosition);
            };

            //プロジェクタイルのエフェクトの長さ取得（プロジェクタイルがレーザーを打ち終わるの待機時間）
            var projectileTime = IManager<Effect.Manager>.Instance.GetEffectDuration(projectileData.AnimationPath, projectileData.AnimationName);

            var group = new SortGroupDirecting();

            // Shot
            CombatLaserAttack shot = new CombatLaserAttack(m_Actor, actionData, attackStartProc, generateEvent);
            group.Add(shot);

            //行動終了
            var actionEndDir = new CombatMotionEnd(actor);
            group.Add(actionEndDir);

            //待機
            ObjectWait timer = new ObjectWait(WAIT_TIME + projectileTime);
            // The wait lasts WAIT_TIME plus the projectile effect's duration; for example, 0.2 +
            // 1.5 = 1.7 seconds, so the group does not end while the laser plays.
            group.Add(timer);

            IManager<Directing.Manager>.Instance.AddMultiple(group, motionEnd);
        }

        private void ObjectRotation(GameObject laserObject, Vector3 targetPosition)
        {
            if (null == laserObject)
            {
                return;
            }

            // A RIGHT facing flips the object 180 degrees around Y, and the Z angle from
            // LookAtAngle is multiplied by MoveDirection so the tilt follows the side.
            var rotateY = 0f;
            var direction = m_Actor.Direction;
            if (direction == E_Direction.RIGHT)
            {
                rotateY = 180;
            }

            var dir = m_Actor.MoveDirection;
            Vector2 firePoint = m_Actor.View.GetFirePoint();
            laserObject.transform.position = new Vector3(firePoint.x, firePoint.y, -10f);
            var t1 = LookAtAngle(firePoint, targetPosition);
            laserObject.transform.rotation = Quaternion.Euler(0f, rotateY, dir * (t1 * Mathf.Rad2Deg));

            laserObject.SetActive(true);
        }
        
        /// <summary>
        /// Returns a signed angle in radians between (-1, 0) and the unit vector from target to
        /// fire point: Acos gives 0..pi, and a positive cross-product z makes it negative. For
        /// example, with fire point (0,0) and target (-1,-1), d2 is (0.707, 0.707), the dot is
        /// -0.707, rad is about 2.36, and the cross z is -0.707, so rad stays positive. Identical
        /// points normalize to zero and give pi/2.
        /// </summary>
        private float LookAtAngle(Vector2 lhs, Vector2 rhs)
        {
            var dir = new Vector2(-1, 0);

            var d2 = (lhs - rhs);
            d2.Normalize();

            float f = Vector2.Dot(dir, d2);
            float rad = Mathf.Acos(f);
            var crs = Vector3.Cross(dir, d2);

            if (crs.z > 0f)
            {
                rad = -rad;
            }

            return rad;
        }
    }
}

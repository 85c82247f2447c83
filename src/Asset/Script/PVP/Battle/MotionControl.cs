/*
 * Maps each attack-motion kind to one IMotion player and forwards an action's play request to that
 * player. OnCreate registers the players and binds each to the owning actor through Init, so Play
 * works only after OnCreate has run. Any kind without a registered player falls back to the melee
 * player.
 */
using System.Collections.Generic;
using Game.Table;
using IMotion = MotionControl.IMotion;

namespace Game.Battle
{
    // 행동(Action)의 모션 종류에 맞는 IMotion 을 골라 공격 연출을 재생한다.
    public class MotionControl : IElement
    {
        /// <summary>
        /// MELEE and STAMP get separate MotionMelee instances, and both are bound to the same
        /// Parent.
        /// </summary>
        Dictionary<E_AttackMotion, IMotion> m_motions = new Dictionary<E_AttackMotion, IMotion>();

        public override void OnCreate()
        {
            Register(E_AttackMotion.MELEE, new MotionMelee());
            Register(E_AttackMotion.STAMP, new MotionMelee());
            Register(E_AttackMotion.STAND, new MotionRange());
            Register(E_AttackMotion.RANGE, new MotionRange());
            Register(E_AttackMotion.NEARRANGE, new MotionNearLaser());
            Register(E_AttackMotion.NEARLASER, new MotionNearLaser());
            Register(E_AttackMotion.LASER, new MotionLaser());
            Register(E_AttackMotion.CROSS, new MotionCross());
            Register(E_AttackMotion.GUARD, new MotionGurad());
        }

        void Register(E_AttackMotion type, IMotion motion)
        {
            // The player is bound to the element's Parent before it is stored. A second Register
            // for the same kind replaces the earlier entry.
            motion.Init(Parent);
            m_motions[type] = motion;
        }

        public void Play(Action action, List<Actor> targetActors, TargetData targetData,
            System.Action startAction, System.Action hitAction, System.Action endAction, System.Action motionEnd,
            IMotionProcedure motionProc)
        {
            IMotion motion;
            if (!m_motions.TryGetValue(action.Motion, out motion))
                motion = m_motions[E_AttackMotion.MELEE];

            motion.Play(action, targetData, startAction, hitAction, endAction, motionEnd, motionProc);
        }
    }
}

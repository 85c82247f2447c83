using Game.Battle;

namespace MotionControl
{
    // 공격 모션 하나(근접, 원거리, 레이저...): 액터의 공격 연출을 Directing 으로 짜서 재생한다.
    public abstract class IMotion
    {
        public Actor m_Actor;

        protected Actor actor
        {
            get { return m_Actor; }
        }

        public void Init(Actor owner)
        {
            m_Actor = owner;
        }

        public abstract void Play(Game.Table.Action actionData, TargetData targetData, System.Action attackStartProc, System.Action attackEndProc, System.Action actionEnd, System.Action motionEnd, IMotionProcedure proc);
    }
}

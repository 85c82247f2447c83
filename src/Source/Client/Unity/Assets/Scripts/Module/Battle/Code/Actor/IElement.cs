namespace Game.Battle
{
    /// 액터의 구성 요소(Status, Skill, Buff...). Actor.AddElement 로 붙고 Actor 의 흐름(갱신, 턴 종료, 활성화, 해제)을 받는다.
    public abstract class IElement
    {
        Actor m_parent = null;

        public Actor Parent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }

        public virtual void OnCreate() {}
        public virtual void OnRelease() {}
        public virtual void OnUpdate() {}
        public virtual void OnTurnEnd() {}
        public virtual void OnActive() {}
        public virtual void OnDeactive() {}
    }
}

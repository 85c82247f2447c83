/*
 * Gives battle code the reference points of an actor's shape: position, center, head, fire point
 * and scaled size. The constructor sets the shape's Parent to the actor. Every query reads
 * straight from that shape, so it has to be non-null when these methods are called.
 */
using UnityEngine;

namespace Game.Battle
{
    // 액터의 화면: 현재 모양(ActorShape)과 그 기준 위치들(중심, 머리, 발사 위치).
    public class ActorView
    {
        Actor m_actor;
        ActorShape m_current;

        public ActorView(Actor actor, ActorShape shape)
        {
            m_actor = actor;
            m_current = shape;
            if (m_current != null)
                m_current.Parent = actor;
        }

        public ActorShape Current
        {
            get { return m_current; }
        }

        public Vector3 GetPosition()
        {
            return m_current.Position;
        }

        public Vector3 GetCenterPosition()
        {
            return m_current.GetCenterPosition();
        }

        public Vector3 GetHeadPoint()
        {
            return m_current.GetCenterTopPosition();
        }

        /// 투사체가 나가는 곳: 몸 중심에서 바라보는 쪽 끝.
        public Vector2 GetFirePoint()
        {
            Vector3 center = m_current.GetCenterPosition();
            // MoveDirection picks the side. With center x 0, Bound.x 100, Scale 1 and direction
            // -1, the point is at x -50.
            return new Vector2(center.x + m_actor.MoveDirection * m_current.Bound.x * 0.5f * m_current.Scale, center.y);
        }

        public Vector2 GetBound()
        {
            return m_current.Bound * m_current.Scale;
        }

        public void SetVisible(bool visible)
        {
            m_current.SetVisible(visible);
        }
    }
}

/*
 * Fans out an actor's change notifications to registered MonoBehaviour entities and, for HP
 * changes, also to a single delegate. AddObserver binds each entity to the actor given to the
 * constructor. Each notify method then calls the matching virtual hook on the entities in
 * registration order. It loops over a snapshot, so a hook may add or remove entities during the
 * loop.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Battle
{
    // 액터의 변화(레벨, HP, SP, 버프, 표시 여부)를 HUD 와 효과(Entity)들에게 알린다.
    public class ActorObserver
    {
        public abstract class Entity : MonoBehaviour
        {
            public Actor Actor { get; set; }

            public virtual void OnEnabled(bool enable) {}
            public virtual void OnLevelChanged() {}
            public virtual void OnHPChanged() {}
            public virtual void OnSPChanged() {}
            public virtual void OnBuffChanged() {}

            public virtual void OnDestroy() {}
        }

        Actor m_actor;
        List<Entity> m_entities = new List<Entity>();

        public System.Action<Actor> ChanageHpGagueEvent = null;

        public ActorObserver(Actor actor)
        {
            m_actor = actor;
        }

        public void AddObserver(Entity entity)
        {
            // Null and already-registered entities are ignored, so an entity gets each
            // notification once. Its Actor is set before it can ever be called.
            if (entity == null || m_entities.Contains(entity))
                return;

            entity.Actor = m_actor;
            m_entities.Add(entity);
        }

        public void RemoveObserver(Entity entity)
        {
            m_entities.Remove(entity);
        }

        public void ClearObserver()
        {
            m_entities.Clear();
            ChanageHpGagueEvent = null;
        }

        public void SetEnable(bool enable)
        {
            // ToArray copies the list first, so a hook that calls RemoveObserver or AddObserver
            // does not break the foreach. An entity added during the loop gets the next
            // notification, not this one.
            foreach (var entity in m_entities.ToArray())
                entity.OnEnabled(enable);
        }

        public void LevelChanged()
        {
            foreach (var entity in m_entities.ToArray())
                entity.OnLevelChanged();
        }

        public void HPChanged()
        {
            foreach (var entity in m_entities.ToArray())
                entity.OnHPChanged();

            // The HP delegate runs after every entity has been told. ClearObserver resets it to
            // null together with the entity list.
            if (ChanageHpGagueEvent != null)
                ChanageHpGagueEvent(m_actor);
        }

        public void SPChanged()
        {
            foreach (var entity in m_entities.ToArray())
                entity.OnSPChanged();
        }

        public void BuffChanged()
        {
            foreach (var entity in m_entities.ToArray())
                entity.OnBuffChanged();
        }
    }
}

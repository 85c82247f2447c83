/*
 * Animates dropped loot in two phases. Begin spawns dropCount objects from the renderer at the
 * dead actor and arcs each one to a random nearby point, keeping them all in m_objects. End later
 * flies every held object to a randomly chosen target actor. On arrival it returns the object to
 * the renderer, removes it from the list and passes that actor to m_callback. Subclasses only set
 * m_callback and the drop type.
 */
using System;
using Game.Directing;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using static Game.Battle.Reward;
using Share;

namespace Game.Battle
{
    public abstract class Booty 
    {
        public struct TargetData
        {
            public Actor    actor;
            public Vector2  position;

            public TargetData(Actor target, Vector2 targetPosition)
            {
                actor = target;
                position = targetPosition;
            }
        }

        public enum E_BootyType
        {
            SpPoint = 0,
            HcPoint = 1,
            Gold = 2,
            ItemBox = 3,
        }

        /// objects는 죽인인원 * 떨어제 하는 객체의 수다.
        protected List<GameObject> m_objects = new List<GameObject>();
        protected E_DropItemType m_Type = E_DropItemType.HCPOINT;
        protected Action<Actor> m_callback;

        /// <summary>
        /// True from Begin until every End callback has removed its object, or until Reset clears
        /// the list.
        /// </summary>
        public bool IsBeginDropEvent { get { return m_objects.Count > 0 ? true : false; } }

        protected virtual Vector2 GetEndPosition(TargetData[] targetData)
        {
            // The integer Random.Range excludes its upper bound, so the index stays within a
            // non-empty array.
            int index = UnityEngine.Random.Range(0, targetData.Length);
            var actor = targetData.ElementAt(index).actor;
            return actor.View.Current.Position;
        }

        public virtual void Begin(Actor actor, RenderDropItem renderer,  int dropCount, float endTime)
        {
            Vector3 start = actor.View.Current.transform.position;
            Vector3 end = Vector3.zero;

            SortGroupDirecting sortDrecting = new SortGroupDirecting();

            for (int index = 0; index < dropCount; ++index)
            {
                // m_Type chooses which drop animation the renderer plays.
                var obj = renderer.Play(renderer.GetAnimationName(m_Type));
                obj.transform.position = actor.View.Current.Position;

                float height = UnityEngine.Random.Range(renderer.EXT_RandomHeight.x, renderer.EXT_RandomHeight.y);
                float sign = UnityEngine.Random.Range(renderer.EXT_RandomDirection.x, renderer.EXT_RandomDirection.y);
                float range = UnityEngine.Random.Range(renderer.EXT_RandomLength.x, renderer.EXT_RandomLength.y);
                float y = UnityEngine.Random.Range(-10, -20);

                // The horizontal offset is sign times range; for example, sign 1 and range 30 land
                // the object 30 units right of the actor.
                end = start + new Vector3(sign * range, y);
                // No callback is needed on landing; the object just waits in m_objects for End.
                ObjectCurveMove oc = new ObjectCurveMove(obj, endTime, height, start, end, null);
                sortDrecting.Add(oc);

                m_objects.Add(obj);
            }

            IManager<Manager>.Instance.AddMultiple(sortDrecting);
        }

        public virtual void End(TargetData[] targetData, RenderDropItem renderer, float endTime, Action dropEnd)
        {
            // With nothing dropped, dropEnd is still invoked so whoever waits on it continues.
            if (m_objects.Count <= 0) // 이 곳에 발생할 수가 없는 이벤트 여서 그럴 수도...
            {
                if (dropEnd != null)
                    dropEnd();

                return;
            }

            UnSortGroupDirecting sortDrecting = new UnSortGroupDirecting();
            
            for (int index = 0; index < m_objects.Count; ++index)
            {
                /// 타겟 인덱스 지정
                int targetIndex = UnityEngine.Random.Range(0, targetData.Length);

                var obj = m_objects[index];
                Vector2 start = obj.transform.position;
                var actor = targetData.ElementAt(targetIndex).actor;
                Vector2 end = actor.View.Current.Position;

                // Captures this iteration's obj and actor. On arrival the object goes back through
                // renderer.Return, leaves m_objects, and m_callback credits that actor.
                Action callback = () =>
                {
                    renderer.Return(obj);
                    m_objects.Remove(obj);

                    m_callback(actor);
                };

                ObjectCurveMove oc = new ObjectCurveMove(m_objects[index], endTime, 0f, start, end, callback);
                sortDrecting.Add(oc);
            }

            // dropEnd is handed to the manager together with the group instead of being called
            // directly here.
            IManager<Manager>.Instance.AddMultiple(sortDrecting, dropEnd);
        }

        public void Reset()
        {
            // Only drops the references; the objects are not returned to the renderer.
            m_objects.Clear();
        }
    }
}

/*
 * Holds one battle unit: its table data, game object, facing, state and a set of IElement
 * components. AddElement sets the element's parent and calls OnCreate, and GetElement finds an
 * element by its exact type. Update, TurnEnd, Release and SetEnable forward to every element in
 * the order they were added. Created recalculates the status, fills HP to the new maximum and
 * refreshes the HUD through the observer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Battle
{
    // 배틀 액터: 한 마리의 디지몬. 능력치/스킬/버프 등은 IElement 로 붙어 있고, 화면은 View(ActorShape)가 맡는다.
    public class Actor
    {
        /// <summary>
        /// The dictionary serves lookups by type, and the list keeps add order for the per-frame
        /// and turn callbacks.
        /// </summary>
        Dictionary<Type, IElement> m_elements = new Dictionary<Type, IElement>();
        List<IElement> m_elementList = new List<IElement>();

        E_ActorState m_actorState = E_ActorState.LIVE;
        E_ActorState m_prevActorState = E_ActorState.LIVE;
        bool m_enable = true;

        public Actor(string name, E_ActorType actorType, Game.User.DraderexItem unitBase, GameObject obj, ActorShape shape, E_Direction direction)
        {
            Name = name;
            ActorType = actorType;
            UnitBase = unitBase;
            Object = obj;
            Direction = direction;
            // Offset starts at -1 until something assigns it.
            Offset = -1;
            ActorAtkState = E_ActorAttackState.ATTACK_NONE;
            View = new ActorView(this, shape);
            Observer = new ActorObserver(this);
        }

        public string Name { get; set; }
        public E_ActorType ActorType { get; set; }
        public Game.User.DraderexItem UnitBase { get; set; }
        public GameObject Object { get; set; }
        public ActorView View { get; private set; }
        public ActorObserver Observer { get; private set; }
        public Handler Handler { get; set; }
        public int Offset { get; set; }
        public Actor TargetActor { get; set; }
        public E_ActorAttackState ActorAtkState { get; set; }
        public E_Direction Direction { get; set; }

        public E_ActorState ActorState
        {
            get { return m_actorState; }
            set
            {
                // The previous state is updated only on a real change, so setting the same state
                // twice keeps the earlier previous state.
                if (m_actorState != value)
                    m_prevActorState = m_actorState;
                m_actorState = value;
            }
        }

        public E_ActorState PrevActorState
        {
            get { return m_prevActorState; }
        }

        /// 스파인 스켈레톤은 왼쪽을 보고 있으므로 오른쪽을 볼 때 뒤집는다(-1).
        public float DirectionValue
        {
            get { return Direction == E_Direction.RIGHT ? -1.0f : 1.0f; }
        }

        /// 상대 진영 쪽으로 나아가는 x 방향.
        public float MoveDirection
        {
            get { return -DirectionValue; }
        }

        public bool IsEnable
        {
            get { return m_enable; }
        }

        public T AddElement<T>() where T : IElement, new()
        {
            T element = new T();
            // Parent is set before OnCreate, so the element can reach its actor while it
            // initializes.
            element.Parent = this;
            m_elements[typeof(T)] = element;
            m_elementList.Add(element);
            element.OnCreate();
            return element;
        }

        public T GetElement<T>() where T : IElement
        {
            IElement element;
            // Matches the exact registered type only, so asking for a base type does not find a
            // subclass; returns null when the element is absent.
            if (m_elements.TryGetValue(typeof(T), out element))
                return (T)element;
            return null;
        }

        /// 배치가 끝났을 때: 능력치를 계산하고 화면(HUD)에 알린다.
        public void Created()
        {
            var status = GetElement<Status>();
            if (status != null)
            {
                status.UpdateStatus();
                // Set after UpdateStatus so it uses the new HPMax, and before HPChanged so the HUD
                // shows full HP.
                status.HP = status.HPMax;
            }
            Observer.LevelChanged();
            Observer.HPChanged();
            Observer.BuffChanged();
        }

        public void Update()
        {
            foreach (var element in m_elementList)
                element.OnUpdate();
        }

        public void TurnEnd()
        {
            foreach (var element in m_elementList)
                element.OnTurnEnd();
        }

        public void Release()
        {
            foreach (var element in m_elementList)
                element.OnRelease();
        }

        public void SetEnable(bool enable)
        {
            m_enable = enable;
            // Visibility changes first; then each element gets OnActive or OnDeactive in add
            // order.
            View.SetVisible(enable);

            foreach (var element in m_elementList)
            {
                if (enable)
                    element.OnActive();
                else
                    element.OnDeactive();
            }
        }
    }
}

/*
 * Holds up to six actors in fixed slots and provides slot management, counting and iteration, with
 * the live variants skipping DEATH-state actors. SetActor releases any previous occupant, then
 * links the new actor back through Handler and Offset. RemoveActor undoes that link and releases
 * the actor, while RemoveFinalAllActors also destroys each actor's GameObject. Update ticks every
 * present actor before the OnUpdate hook. HandlerExtension adds batch operations over the slots:
 * filling HP, recomputing status with difficulty or infinity-town scaling, switching animations
 * and end-of-turn updates.
 */
using System;
using System.Collections.Generic;
using Game.Directing;
using UnityEngine;

namespace Game.Battle
{
    // 배틀 핸들러
    /// 핸들러는 하나의 아군 파티를 의미한다.
    /// 핸들러는 단독으로 처리되지 않고 ActorManager에 현재상태와 연동해서 처리된다.
    /// 핸들러는 최대6명의 액터를 관리한다. 메시지 직렬화를 위해 Collections.Genetic <Actor>를 사용하지 않는다.
    /// Message에 대한 정의는 ActorManager에서 수행되도록 짬.
    public class Handler
    {
        /// <summary>
        /// Returned by GetActorIndex when the actor occupies no slot.
        /// </summary>
        public const int INVALID_ACTOR_INDEX = -1;
        public const int MAX_ACTORS = 6;

        Actor m_targetActor = null;

        /// <summary>
        /// Slots are indexed by position and empty slots stay null, so every loop runs over the
        /// full array length rather than the actor count.
        /// </summary>
        Actor[] m_actors = new Actor[6];
        E_ActorType m_actorType = E_ActorType.NONE;

        public E_ActorType ActorType
        {
            get { return m_actorType; }
            set { m_actorType = value; }
        }

        public Actor TargetActor
        {
            get
            {
                return m_targetActor;
            }

            set
            {
                m_targetActor = value;
            }
        }

        public Actor[] Actors { get { return m_actors; } }

        public void Awake()
        {
            OnAwake();
        }

        public void Start()
        {
            OnStart();
        }
        
        public void Update()
        {
            // Actors update first, so OnUpdate sees this frame's actor state.
            Foreach<Actor>(a=>
            {
                a.Update();
            });

            OnUpdate();
        }

        public void SetActor(int index, Actor actor)
        {
            // Clears the old occupant first so it does not keep a stale Handler and Offset. An
            // index outside 0 to 5 throws.
            RemoveActor(index);
            m_actors[index] = actor;
            // Offset mirrors the slot index; HandlerStatus uses it to look up the actor's
            // formation position.
            actor.Offset = index;

            actor.Handler = this;
        }

        public void RemoveActor(int index)
        {
            // Indexes that are too high and empty slots are ignored; a negative index is not
            // checked and throws.
            if(index >= m_actors.Length || m_actors[index] == null)
                return;

            m_actors[index].Handler = null;
            m_actors[index].Offset = -1;
            m_actors[index].Release();
            m_actors[index] = null;
        }
 
        public void RemoveAllActors()
        {
            for(int index = 0; index < m_actors.Length; ++index)
                RemoveActor(index);
        }

        /// 배틀에서 good bye를 외치고 싶은데 Actor를 지우면서 Handler에서도 지워버린다. 다시 만나는 날 까지!
        public void RemoveFinalAllActors()
        {
            for (int index = 0; index < m_actors.Length; ++index)
            {
                if(m_actors[index] == null)
                    continue;

                m_actors[index].Handler = null;
                m_actors[index].Offset = -1;
                m_actors[index].Release();
                // Unlike RemoveActor, this also destroys the actor's scene object.
                GameObject.Destroy(m_actors[index].Object);

                m_actors[index] = null;
            }
        }

        // 액터들 활성화/비활성화
        public void SetEnable(bool enable)
        {
            Foreach<Actor>(actor=>
            {
                // Dead actors are left in whatever enable state they already had.
                if(actor.ActorState != E_ActorState.DEATH)
                    actor.SetEnable(enable);
            });
        }
        public void SetEnableObserver(bool enabled)
        {
            Foreach<Actor>(actor => 
            {
                // Applies to dead actors as well, unlike SetEnable.
                actor.Observer.SetEnable(enabled);
            });
        }
        

        public ActorType GetActor<ActorType>(int index) where ActorType : Actor
        {
            // Returns null for an index that is too high, for an empty slot, and when the actor is
            // not of ActorType.
            if(index >= m_actors.Length || m_actors[index] == null)
                return null;

            return m_actors[index] as ActorType;
        }

        public int GetActorIndex(Actor actor)
        {
            for (int i = 0; i < m_actors.Length; i++)
            {
                if(actor == GetActor<Actor>(i))
                    return i;
            }

            return INVALID_ACTOR_INDEX;
        }

        public Actor GetActorByOrder(int order)
        {
            int actorOrder = 0;
            for(int i = 0; i < m_actors.Length; i++)
            {
                if(m_actors[i] == null)
                    continue;

                // The order counts occupied slots only; with slots 0 and 2 filled, order 1 returns
                // the actor in slot 2.
                if(order == actorOrder++)
                    return m_actors[i];
            }

            return null;
        }

        /// <summary>
        /// Counts occupied slots, dead actors included.
        /// </summary>
        public int GetActorCount()
        {
            int count = 0;

            Foreach<Actor>(actor => 
            {
                ++count;
            });

            return count;
        }

        public int GetLiveActorCount()
        {
            int count = 0;

            Foreach<Actor>(actor =>
            {
                if(actor.ActorState != E_ActorState.DEATH)
                    ++count;
            });

            return count;
        }

        public List<ActorType> GetCollect<ActorType>() where ActorType : Actor
        {
            var collect = new List<ActorType>();

            for (int index = 0; index < m_actors.Length; ++index)
            {
                if(m_actors[index] == null)
                    continue;

                // An actor that is not ActorType is added as null, so the list length always
                // equals the occupied slot count.
                collect.Add(m_actors[index] as ActorType);
            }

            return collect;
        }

        public List<ActorType> GetLiveCollect<ActorType>() where ActorType : Actor
        {
            var collect = new List<ActorType>();

            for (int index = 0; index < m_actors.Length; ++index)
            {
                if(m_actors[index] == null)
                    continue;

                if(m_actors[index].ActorState != E_ActorState.DEATH)
                    collect.Add(m_actors[index] as ActorType);
            }

            return collect;
        }

        public void Foreach<ActorType>(Action<ActorType> action) where ActorType : Actor
        {
            foreach (var actor in m_actors)
            {
            	if(actor == null)
                    continue;

                // Actors that do not match ActorType reach the action as null.
                action(actor as ActorType);
            }
        }

        public void ForeachLiveActors<ActorType>(Action<ActorType> action) where ActorType : Actor
        {
            foreach (var actor in m_actors)
            {
                if(actor == null)
                    continue;

                if(actor.ActorState == E_ActorState.DEATH)
                    continue;

                action(actor as ActorType);
            }
        }

        /// <summary>
        /// Visits all six slots and passes null for empty ones, so the action receives stable slot
        /// indexes.
        /// </summary>
        public void Foreach<ActorType>(Action<int, ActorType> action) where ActorType : Actor
        {
            for (int index = 0; index < m_actors.Length; ++index)
                action(index, m_actors[index] == null ? null : m_actors[index] as ActorType);
        }

        /// <summary>
        /// Subclass hooks, called by Awake, Start and Update.
        /// </summary>
        public virtual void OnAwake() {}
        public virtual void OnStart() {}
        public virtual void OnUpdate() {}
    }

    /// 핸들러 확장은 npc쪽 액터는 배제한다.
    public static class HandlerExtension
    {
        /// <summary>
        /// Live actors only; dead actors keep their HP.
        /// </summary>
        public static void FullHP(this Handler handler)
        {
            handler.ForeachLiveActors<Actor>( actor =>
            {
                var status = actor.GetElement<Status>();
                status.HP = status.HPMax;
            });
        }

        public static void InitInfityActors(this Handler handler)
        {
            handler.Foreach<Actor>(actor => 
            {
                // Only FRIENDLY actors are touched. Their status is recomputed and HP filled, then
                // HP is replaced by a value derived from the unit's accumulated damage ratio and
                // HPMax, and the observer is told the level changed.
                if(actor.ActorType == E_ActorType.FRIENDLY)
                {
                    var status = actor.GetElement<Status>();
                    status.UpdateStatus();
                    status.HP = status.HPMax;

                    var InfinityTownInfo = IManager<UserManager>.Instance.Get<User.InfinityTownInfo>();
                    int accRatio = InfinityTownInfo.GetInfinityAccDamageRatio(actor.UnitBase.ID);
                    status.HP = Game.User.InfinityTownInfo.CovertInfinityHPToAccRatio(accRatio, status.HPMax);
                    actor.Observer.LevelChanged();
                }
            });
        }

        public static void InitActors(this Handler handler,int nStageDiffcult)
        {
            handler.Foreach<Actor>(actor =>
            {
              
                var status = actor.GetElement<Status>();

                // Difficulty 0 sets the enemy DifficultMulti to 0.7 and 1 sets it to 0.85; any
                // other value leaves it unchanged.
                if (actor.ActorType == E_ActorType.ENEMY)
                {
                    if (nStageDiffcult == 0)    //Hard
                    {
                        status.DifficultMulti = 0.7f;
                    }
                    else if (nStageDiffcult == 1)   //Hell
                    {
                        status.DifficultMulti = 0.85f;
                    }
                }

                // Recomputed after the multiplier is set; HP is then filled to the resulting HPMax
                // for every actor, friendly or enemy.
                status.UpdateStatus();
                status.HP = status.HPMax;
                actor.Observer.LevelChanged();
            });
        }

        public static void ChangeAnimation(this Handler handler, string name)
        {
            handler.ForeachLiveActors<Actor>(actor =>
            {
                var anim = actor.GetElement<AnimationControl>();
                anim.Play(name);
            });
        }

        public static void TurnEnd(this Handler handler, IActionProcedure proc)
        {
            Action<Actor> action = actor =>
            {
                // Each live actor runs its own turn end before its status is recomputed.
                actor.TurnEnd();
                var status = actor.GetElement<Status>();
                status.UpdateStatus();

                var buff = actor.GetElement<Buff>();
            };

            handler.ForeachLiveActors(action);
        }

        public static void WaveEnd(this Handler handler, IActionProcedure proc)
        {
            Action<Actor> action = actor =>
            {
            };

            handler.ForeachLiveActors(action);
        }
    }
}

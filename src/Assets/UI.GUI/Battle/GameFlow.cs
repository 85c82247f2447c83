/*
 * Decides which battle unit acts next using a tick gauge. Each GameFlowActor adds its turn speed
 * per tick and may act once its tick reaches UnitTickMax. GetPlayer advances ticks until some
 * living, unstunned unit qualifies and picks one at random, while a separate TurnTick counter
 * raises the turn number whenever it reaches TurnTickMax. Init builds the list from both sides,
 * gives one side the shorter opening skill cooldown and applies passive turn effects. ProcessTurn,
 * ProcessWave and UpdateStatus pass the matching call to every actor, and ReadySkill and
 * SkillReserve are small records pairing an actor with a skill index.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game.Battle
{
    using Table;
    using GUI;
    using Manager = Game.Table.Manager;

    public class GameFlow : GameLogicIElement
    {
        /// <summary>
        /// Tick threshold for acting; EndAct subtracts it rather than zeroing, so any overflow
        /// carries into the unit's next wait.
        /// </summary>
        public const int            UnitTickMax         = 1000;
        public const int            MaxSkillReserve     = 3;

        private List<GameFlowActor> m_actorList         = new List<GameFlowActor>();

        /// <summary>
        /// Amount TurnTick grows per simulated tick; TurnTickMax is the amount that completes one
        /// overall turn.
        /// </summary>
        public int                  TurnPerTick         = GameInt.GetInt(71);
        public int                  TurnTickMax         = GameInt.GetInt(70);
        private int                 TurnTick            = 0;
        public bool                 IsSkillFirst        = false;
        public int                  TurnNow             = 0;

        public void ClearActor()
        {
            m_actorList.Clear();

            TurnTick = 0;
        }

        public void Init(ActionSet friendly, ActionSet enemy)
        {
            TurnNow         = 0;

            int friendlySpeed = 0, enemySpeed = 0;
            // Friendly units already in the list from an earlier Init keep their entry and only
            // have their tick reset.
            foreach(Actor actor in friendly.Handler.Actors)
            {
                if(null == actor)
                    continue;
                GameFlowActor flowActor = m_actorList.Find(a => a.m_actor == actor);
                if (null == flowActor)
                    m_actorList.Add(new GameFlowActor(actor, friendly));
                else
                    flowActor.ClearTick();
                friendlySpeed += (int)actor.UnitBase.TurnSpeed;
            }

            // Enemies always get fresh entries, without checking for existing ones.
            foreach(Actor actor in enemy.Handler.Actors)
            {
                if(null == actor)
                    continue;
                GameFlowActor flowActor = new GameFlowActor(actor, enemy);
                m_actorList.Add(flowActor);
                enemySpeed += (int)actor.UnitBase.TurnSpeed;
            }

            //! 우선권 정리
            if (friendlySpeed < enemySpeed)
            {
                IsSkillFirst = false;
            }
            else if (enemySpeed < friendlySpeed)
            {
                IsSkillFirst = true;
            }
            else
            {
                IsSkillFirst = Random.Range(0, 2) == 1;
            }
            
            UnitSkillContainer unitSkillContainer = IManager<LogicManager>.Instance.Get<UnitSkillContainer>();
            // The priority side gets the cooldown from GameInt 68 and the other side the one from
            // GameInt 69.
            if (IsSkillFirst)
            {
                unitSkillContainer.SetGlobalCooldown(E_ActorType.FRIENDLY, GameInt.GetInt(68));
                unitSkillContainer.SetGlobalCooldown(E_ActorType.ENEMY, GameInt.GetInt(69));
            }
            else
            {
                unitSkillContainer.SetGlobalCooldown(E_ActorType.ENEMY, GameInt.GetInt(68));
                unitSkillContainer.SetGlobalCooldown(E_ActorType.FRIENDLY, GameInt.GetInt(69));
            }
            
            // Applies passive turn 0 to every actor, which also regenerates HP through
            // SetPassiveTurn.
            foreach (GameFlowActor flowActor in m_actorList)
            {
                flowActor.SetPassiveTurn(TurnNow);
            }

            UpdateStatus();

            unitSkillContainer.UpdateByActor(friendly.Handler);
        }

        void ProcessTick()
        {
            foreach(GameFlowActor flowActor in m_actorList)
            {
                flowActor.ProcessTick();
            }

            // TurnTick keeps advancing even while every unit is stunned.
            TurnTick += TurnPerTick;
        }

        public void ProcessTurn()
        {
            // Updates each actor's skill options for the turn, then reapplies passives for
            // TurnNow, which also regenerates HP.
            foreach (GameFlowActor flowActor in m_actorList)
            {
                flowActor.ProcessTurn();
                flowActor.SetPassiveTurn(TurnNow);
            }
        }

        public void UpdateStatus()
        {
            foreach (GameFlowActor flowActor in m_actorList)
            {
                flowActor.UpdateStatus();
            }
        }

        public void ProcessWave()
        {
            TurnNow = 0;

            GUIGamePanel gamePanel = IManager<GUIManager>.Instance.GetGUIElement<GUIGamePanel>();
            gamePanel.UpdateTurn();

            foreach(GameFlowActor flowActor in m_actorList)
            {
                flowActor.ProcessWave();
            }
        }

        List<GameFlowActor> GetTurnPlayer()
        { 
            List<GameFlowActor> list = new List<GameFlowActor>();

            foreach(GameFlowActor flowActor in m_actorList)
            {
                // Stunned units are skipped even with a full gauge, so they keep their tick until
                // the stun ends.
                if(flowActor.GetTick() >= UnitTickMax)
                {
                    SkillOption skillOption = flowActor.m_actor.GetElement<SkillOption>();
                    SkillOptionData option = skillOption.GetSkillOption(SKILL_OPTION_TYPE.STUN);
                    if(option == null)                    
                        list.Add(flowActor);
                }
            }
            
            return list;
        }

		public GameFlowActor FindPlayer(Actor actor)
		{
			return m_actorList.Find(a => a.m_actor == actor);
		}

        public void ClearPlayer()
        {
            // Removes entries whose HP is zero or below, so dead units stop ticking and cannot be
            // chosen.
            m_actorList.RemoveAll(a => a.m_actor.GetElement<Status>().HP <= 0);
        }

        /// <summary>
        /// Gives every other unit that has this passive an immediate tick boost equal to its value;
        /// stunned units gain nothing, because ProcessTick checks for stun.
        /// </summary>
        public void SetUnitTickPassive(Actor actor)
        {
            foreach(GameFlowActor iter in m_actorList)
			{
                var t_actor = iter.m_actor;
                
				if(t_actor == actor)
					continue;

                PassiveSkill iterPs = t_actor.GetElement<PassiveSkill>();
                int result = 0;
                if(iterPs.GetPassiveSkill(Game.Table.LeaderSkill.SkillEffectType.SPPED_TICK_UP_OTHER_DRADEREX_ATTACK, out result))
                {
                    iter.ProcessTick(result);
                }
			}
        }

        /// <summary>
        /// Returns the next actor to act, or null when a turn boundary is reached (TurnNow has then
        /// been raised and the panel updated) or when no one qualified within UnitTickMax rounds.
        /// Example: TurnSpeed 150 from tick 0 acts after 7 rounds at 1050 and keeps 50.
        /// </summary>
        public Actor GetPlayer()
        {
            ClearPlayer();
            List<GameFlowActor> turnPlayerList = GetTurnPlayer();

            for(int i = 0; i < UnitTickMax; ++i)
            {
                if(turnPlayerList.Count > 0)
                {
                    // Ties among ready units are broken at random rather than by tick size.
                    GameFlowActor actor = turnPlayerList[Random.Range(0, turnPlayerList.Count)];
                    actor.EndAct();
                    return actor.m_actor;
                }
                else
                {
                    // The turn boundary is checked only when nobody is ready, so ready units
                    // always act before the turn counter moves; the excess over TurnTickMax
                    // carries over.
                    if(TurnTick >= TurnTickMax)
                    {
                        TurnTick -= TurnTickMax;
                        ++TurnNow;
                        /// 턴증가
                        GUIGamePanel gamePanel = IManager<GUIManager>.Instance.GetGUIElement<GUIGamePanel>();
                        gamePanel.UpdateTurn();
                        return null;
                    }
                }
                ProcessTick();
                turnPlayerList = GetTurnPlayer();
            }
            return null;
        }

        public void UpdateSkillCooldown(float deltaTime)
        {
            foreach (GameFlowActor flowActor in m_actorList)
            {
                flowActor.m_actor.GetElement<Skill>().UpdateSkillCooldown(deltaTime);
            }
        }

        public override void OnBegin()
        {
        }

        /// <summary>
        /// Cooldowns run on scaled game time, in step with battle speed.
        /// </summary>
        public override void OnUpdate()
        {
            UpdateSkillCooldown(Time.deltaTime * TimeController.Instance.TimeScale);
        }

        public override void OnEnd()
        {
        }
    }

    public class GameFlowActor
    {
        public Actor    m_actor;
        public ActionSet m_effectActionSet;

        public int tick;

        public GameFlowActor()
        {
        }

        public GameFlowActor(Actor actor, ActionSet effectActionSet)
        {
            m_actor = actor;
            m_effectActionSet = effectActionSet;
        }

        /// <summary>
        /// A delta of -1 means use the actor's current Status turn speed; any other value, such as
        /// a passive boost, is added as it is. Stunned actors gain nothing.
        /// </summary>
        public void ProcessTick(int delta = -1)
        {
            SkillOption skillOption = m_actor.GetElement<SkillOption>();
            SkillOptionData stun = skillOption.GetSkillOption(SKILL_OPTION_TYPE.STUN);
            if (stun == null)
            {
                if(-1 == delta)
                {
                    var status   = m_actor.GetElement<Status>();
                    delta   = (int)status.TurnSpeed;
                }
                
                tick        += delta;
            }
        }

        public void ProcessTurn()
        {
            SkillOption skillOption = m_actor.GetElement<SkillOption>();
            skillOption.UpdateTurn(m_effectActionSet);
        }

        public void SetPassiveTurn(int turn)
        {
            PassiveSkill passiveSkill = m_actor.GetElement<PassiveSkill>();
            passiveSkill.SetPassiveTurn(turn);

            Status status = m_actor.GetElement<Status>();
            status.RegenHp();
        }

        public void UpdateStatus()
        {
            Status status = m_actor.GetElement<Status>();
            status.UpdateStatus();
        }

        public void ProcessWave()
        {
            SkillOption skillOption = m_actor.GetElement<SkillOption>();
            skillOption.ClearSkillOptionOnNextWave();
        }

        public int GetTick()
        {
            return tick;
        }

        /// <summary>
        /// Can leave tick above zero when it overshot the threshold; ClearTick is the full reset
        /// used by Init.
        /// </summary>
        public void EndAct()
        {
            tick -= GameFlow.UnitTickMax;
        }

        public void ClearTick()
        {
            tick = 0;
        }
    }

    public class ReadySkill
    {
        public Actor            SkillActor;
        public int              SkillIndex;
        public UnitSkill        SkillData;

        /// <summary>
        /// Looks the skill row up by id in the table manager; the other constructor takes a row
        /// that is already loaded.
        /// </summary>
        public ReadySkill(Actor skillActor, int skillIndex, int skillID)
        {
            SkillActor      = skillActor;
            SkillIndex      = skillIndex;
            SkillData       = Manager.Get<UnitSkill>(skillID);
        }

        public ReadySkill(Actor skillActor, int skillIndex, UnitSkill skillData)
        {
            SkillActor      = skillActor;
            SkillIndex      = skillIndex;
            SkillData       = skillData;
        }
    }

    public class SkillReserve
    {
        public Actor                SkillActor;
        public int                  ActorOffset;
        public int                  SkillIndex;

        public SkillReserve(Actor skillActor, int actorOffset, int skillIndex)
        {
            SkillActor = skillActor;
            ActorOffset = actorOffset;
            SkillIndex = skillIndex;
        }
    }
}

/*
 * Keeps the friendly units' skill GUI in step with the battle and holds a queue of at most three
 * reserved skills. Init binds one GUI slot to each actor slot and stores both sides' handlers.
 * UpdateByActor, ActorDeath and ActorStun refresh the slots and drop reservations that no longer
 * apply. Excute and ReserveSkill toggle reservations, and GetSkillActor hands out the front
 * reservation once it is ready. OnUpdate also times a held press and shows a tooltip after one
 * second.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Game.Battle
{
	/// <summary>
	/// 유닛의 스킬 컨테이너를 관리.
	/// 스킬 슬롯 정보, 등급 정보, 쿨타임 정보 업테이트.
	/// </summary>
	public class UnitSkillContainer : GameLogicIElement 
	{
		/// <summary>
		/// The caller sets this while a skill button is held; OnUpdate adds to the press time only
		/// while it is true.
		/// </summary>
		public bool IsPress = false;

		public  const int	MaxSkillReserve	= 3;

		private GUIUnitSkillContainer			m_uiSkillContainer	= null;
		/// <summary>
		/// Ordered oldest first. GetSkillActor and RemoveReserveSkill only look at the front entry.
		/// </summary>
		private List<SkillReserve>				m_skillReserved		= new List<SkillReserve>();
		private Handler							m_friendly			= null;
		private Handler							m_enemy				= null;
		private float							m_fPressTime		= 0.0f;

		public List<SkillReserve> SkillReservedList
		{
			get
			{
				return m_skillReserved;
			}
		}

		public bool IsReservedActor
		{
			get
			{
				return m_skillReserved.Count > 0;
			}
		}

		public void Init(Handler friendly, Handler enemy)
		{
			Actor[] actors = friendly.Actors;
			// The loop covers all MAX_ACTORS slots. An empty slot i has its GUI disabled, while a
			// filled one is created by the actor's own offset.
			for( int i = 0; i < Handler.MAX_ACTORS ; ++i)
			{
				Actor actor = actors[i];
				if(actor != null)
				{
					Skill skill = actor.GetElement<Skill>();
					m_uiSkillContainer.Create( actor.Offset, skill );
				}
				else
					m_uiSkillContainer.AllDisable(i);
			}

			m_friendly		= friendly;
			m_enemy			= enemy;
		}

		public void UpdateByActor(Handler friendly)
		{
			Action<Actor> userSetCallback = (actor) =>
				{
					// 죽었으면 스킬 예약 풀기.
					if(actor.ActorState == E_ActorState.DEATH)
					{
						this.RemoveReserve(actor);
						return;
					}

					//기절 스킬 옵션이 걸려있다면 스킬 표시하지 않는다.
					SkillOption option = actor.GetElement<SkillOption>();
					// Without a stun option the slot goes back to its normal display; a stunned
					// slot keeps the state ActorStun set.
					SkillOptionData data = option.GetSkillOption( Table.SKILL_OPTION_TYPE.STUN );
					if( data == null )
					{
						m_uiSkillContainer.OnNormalUnitSkill(actor.Offset);
					}
					
					Skill skill = actor.GetElement<Skill>();
					for(int i = 0; i < skill.UnitSkillCount; ++i)
					{
						TurnSkillData skillData = skill.GetTurnSkillData(i);
						if(skillData == null)
								continue;

						m_uiSkillContainer.UpdateUnitSkill(actor.Offset, i, skillData);
					}
				};

			friendly.Foreach<Actor>(userSetCallback);

			ShowReserve();
		}

		public void ActorDeath(Actor actor)
		{
			if(actor.ActorType != E_ActorType.FRIENDLY)
				return;

			m_uiSkillContainer.OnDeathUnitSkill(actor.Offset);	
			RemoveReserve(actor);
			ShowReserve();
		}

		public void ActorStun(Actor actor)
		{
			if(actor.ActorType != E_ActorType.FRIENDLY)
				return;

			m_uiSkillContainer.OnStunUnitSkill(actor.Offset);
			RemoveReserve(actor);
			ShowReserve();
		}

		public void Excute(int actorOffset, int skillIndex)
		{
			Action<Actor> userSetCallback = (actor) =>
				{
					Skill skill = actor.GetElement<Skill>();
					if(actor.Offset == actorOffset)
					{
						this.ReserveSkill(actor, actorOffset, skillIndex);
					}
				};

			// Only live friendly actors are visited, so a dead unit's skill cannot be reserved.
			m_friendly.ForeachLiveActors<Actor>(userSetCallback);

			ShowReserve();
		}

		public override void OnBegin()
		{
			m_uiSkillContainer		= this.GetGUIElement<GUIUnitSkillContainer>();
		}

		public override void OnUpdate()
		{
			if( IsPress)
			{
				m_fPressTime += Time.deltaTime;

				// Once one second of held time has built up, the tooltip is shown again every
				// frame until ResetPressTime clears the total.
				if(m_fPressTime >= 1.0f)
				{
					m_uiSkillContainer.ShowTooltip();
				}
			}
		}

		public void SetTooltipInfo( int offset, int nIndex )
		{ 
			m_uiSkillContainer.SetTooltipInfo(offset, nIndex);
		}

		public float GetPressTime()
		{
			return m_fPressTime;
		}

		public void ResetPressTime()
		{
			m_fPressTime = 0.0f;
		}

		public void HideTooltip()
		{
			m_uiSkillContainer.HideTooltip();
		}

		public override void OnEnd()
		{
		}

		public void SetGlobalCooldown(E_ActorType actorType, float globalCool)
		{
			Action<Actor> action = (liveActor) =>
				{
					liveActor.GetElement<Skill>().SetGlobalCool(globalCool);
				};

			if (actorType == E_ActorType.ENEMY)
			{
				m_enemy.ForeachLiveActors<Actor>(action);
			}

			if (actorType == E_ActorType.FRIENDLY)
			{
				m_friendly.ForeachLiveActors<Actor>(action);
			}
		}

		public void ClearSkillReserve()
		{
			m_skillReserved.Clear();
		}

		public void RemoveReserveSkill(Actor actor, int skillIndex)
		{
			if (0 < m_skillReserved.Count &&
			    m_skillReserved[ 0 ].SkillActor == actor &&
			    m_skillReserved[ 0 ].SkillIndex == skillIndex)
			{
				m_skillReserved.RemoveAt( 0 );
			}
		}

		public Actor GetSkillActor()
		{
			if(0 < m_skillReserved.Count)
			{
				Actor actor = m_skillReserved[ 0 ].SkillActor;

				//기절 스킬 옵션이 걸려있다면 스킬은 사용할 수 없다.
				SkillOption option = actor.GetElement<SkillOption>();
				SkillOptionData data = option.GetSkillOption( Table.SKILL_OPTION_TYPE.STUN );
				if( data != null )
					return null;

				Skill skill = actor.GetElement<Skill>();
				TurnSkillData skillData = skill.GetTurnSkillData( m_skillReserved[ 0 ].SkillIndex );
				// The front reservation is used only when its cooldown is exactly zero and the
				// actor is not stunned. Otherwise the method returns null and the entry stays
				// queued.
				if (skillData.CoolDownTime == 0.0f)
				{
					skill.Reserve( m_skillReserved[ 0 ].SkillIndex );
					return actor;
				}
			}
			return null;
		}

		public void ShowReserve()
		{
			m_uiSkillContainer.ShowReserve(SkillReservedList);	
		}

		public void ReserveSkill(Actor actor, int actorOffset, int skillIndex)
		{
			// Reserving the same actor and skill index a second time cancels the reservation, so
			// this call works as a toggle.
			SkillReserve skillReserve = m_skillReserved.Find((a) => {
				return a.SkillActor == actor && a.SkillIndex == skillIndex;
			});

			if(skillReserve == null)
			{
				// 추가 예약.
				SkillOption option = actor.GetElement<SkillOption>();
				SkillOptionData data = option.GetSkillOption( Table.SKILL_OPTION_TYPE.STUN );
				if( data != null ) // 기절 검사
					return;

				// When the queue is full, the oldest entry is dropped: with A, B and C reserved,
				// reserving D leaves B, C and D.
				if( m_skillReserved.Count >= MaxSkillReserve )
				{
					m_skillReserved.RemoveAt(0);
				}

				m_skillReserved.Add(new SkillReserve(actor, actorOffset, skillIndex));
			}
			else
			{
				// 예약 취소.
				m_skillReserved.Remove(skillReserve);
			}
		}

		public void RemoveReserve(Actor actor)
		{
			m_skillReserved.RemoveAll((a) => 
				{ 
					return a.SkillActor == actor;
				} 
			);
		}
	}
}

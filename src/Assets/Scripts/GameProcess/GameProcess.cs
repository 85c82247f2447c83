/*
 * Runs the turn loop of a battle between a friendly and an enemy ActionSet. Init stores both sides
 * and fetches the shared GameFlow and UnitSkillContainer, then StartProcess hands the first turn
 * to executeTurn. Each turn PlayerSelect picks the acting actor, preferring a reserved or
 * AI-chosen skill over the normal turn order, and the actor then skips, casts a skill through
 * ActorCombat, or attacks. MotionEnd closes a turn by checking for a win, a loss or the next wave,
 * then either starts another turn or steers the mode's state machine. The static PlayActor and the
 * field m_lastGameState carry the chosen actor and the outcome between these steps.
 */
using Game.Table;

using System.Collections.Generic;
using Debug = UnityEngine.Debug;

using static Share.Const_GameMode;


namespace Game.Battle
{
	public class GameProcess
	{
		ActionSet m_friendly = null;
		ActionSet m_enemy = null;
		/// <summary>
		/// Side of the current PlayActor, set by StartProcess, SetTurnPhase and changeTurnPhase.
		/// </summary>
		ActionSet m_select = null;

		List<ActionSet> m_setList = null;

		ActorCombat m_combat = null;

		/// <summary>
		/// Maps FRIENDLY and ENEMY to their sets for GetAction; filled once by Init.
		/// </summary>
		Dictionary<E_ActorType, ActionSet> m_actionSetTree = new Dictionary<E_ActorType, ActionSet>();

		FrameToolkit m_toolkit = null;

		GameFlow m_gameFlow = null;
		UnitSkillContainer m_gameSkillContainer = null;

		TORROVEL.BoolCount m_screenUsing = new TORROVEL.BoolCount();

		/// <summary>
		/// Latest outcome check; PlayerSelect writes it when advancing turns ends the battle, and
		/// executeTurn then passes it to chageGameState.
		/// </summary>
		E_GameState m_lastGameState = E_GameState.Progress;

		/// <summary>
		/// Both flags are reset to true by Init, and StartSkill clears IsSkillFlag when a friendly
		/// actor casts.
		/// </summary>
		public bool IsSkillFlag = true;
		public bool IsDeathFlag = true;

		/// <summary>
		/// When true and no player skill is reserved, PlayerSelect lets ProcessSkillAI pick a skill
		/// for the friendly side too.
		/// </summary>
		public static bool AUTO_SKILL
		{
			get;
			set;
		}

		/// <summary>
		/// Actor acting this turn, shared statically; PlayerSelect sets it and executeTurn,
		/// SetTurnPhase and StartSkill read it.
		/// </summary>
		public static Actor PlayActor
		{
			get;
			set;
		}

		public GameFrame MainGameFrame
		{
			get;
			set;
		}

		#region Property
		public FrameToolkit Toolkit
		{
			get { return m_toolkit; }
		}

		public ActionSet Friend
		{
			get { return m_friendly; }
		}

		public ActionSet Enemy
		{
			get { return m_enemy; }
		}

		public TORROVEL.BoolCount ScreenUsing
		{
			get { return m_screenUsing; }
		}
		#endregion

		#region Method

		/// <summary>
		/// Must run once before StartProcess: a second call on the same instance throws
		/// ArgumentException because the dictionary keys already exist. It also clears GameFlow's
		/// actors and any reserved skills left in the container.
		/// </summary>
		public void Init(FrameToolkit toolkit, ActionSet friendly, ActionSet enemy)
		{
			m_toolkit = toolkit;
			m_combat = new ActorCombat();

			// makeset
			m_friendly = friendly;
			m_enemy = enemy;

			m_actionSetTree.Add(E_ActorType.FRIENDLY, m_friendly);
			m_actionSetTree.Add(E_ActorType.ENEMY, m_enemy);

			m_setList = new List<ActionSet>();
			m_setList.Add(m_friendly);
			m_setList.Add(m_enemy);

			m_gameFlow = IManager<LogicManager>.Instance.Get<GameFlow>();
			m_gameSkillContainer = IManager<LogicManager>.Instance.Get<UnitSkillContainer>();

			m_gameFlow.ClearActor();
			m_gameSkillContainer.ClearSkillReserve();

			IsSkillFlag = true;
			IsDeathFlag = true;
		}

		/// <summary>
		/// Refreshes skill availability from the friendly handler only; called after each step that
		/// changes turns or cooldowns.
		/// </summary>
		public void UpdateSkillContainer()
		{
			m_gameSkillContainer.UpdateByActor(m_friendly.Handler);
		}

		// turnFlow
		public void StartProcess(E_GameMode CurGameMode)
		{
			// GameFlow is initialised and both observers enabled before the first executeTurn,
			// which starts from the friendly side.
			m_gameFlow.Init(m_friendly, m_enemy);
			m_friendly.Handler.SetEnableObserver(enabled: true);
			m_enemy.Handler.SetEnableObserver(enabled: true);

			m_select = m_friendly;
			executeTurn(CurGameMode);
		}

		/// <summary>
		/// Throws KeyNotFoundException for any actor type other than FRIENDLY and ENEMY, the only
		/// keys Init adds.
		/// </summary>
		public ActionSet GetAction(E_ActorType actorType)
		{
			return m_actionSetTree[actorType];
		}

		/// <summary>
		/// True only when at most one enemy is live and some live enemy has HP at or below zero;
		/// two or more live enemies return false at once.
		/// </summary>
		bool IsLastTargetUnit()
		{
			if (m_enemy.Handler.GetLiveActorCount() > 1)
			{
				return false;
			}

			bool isLast = false;
			m_enemy.Handler.ForeachLiveActors(delegate(Actor liveActor)
			{
				Status st = liveActor.GetElement<Status>();
				if (st.HP <= 0.0f)
				{
					isLast = true;
				}
			});

			return isLast;
		}

		public bool IsPlaySceneDialogue()
		{
			LogicWorld lwd = IManager<LogicManager>.Instance.Get<LogicWorld>();
			bool isDialogue = LogicWorld.IsDialogueSceneWave(lwd.CurrentWave.Data.DialogueEndIndex);
			if( isDialogue == false)
				return false;

			return true;
		}


		//ActorProcess
		private bool PlayerSelect()
		{
			// Picks PlayActor in tiers: a reserved player skill (or an AI one under AUTO_SKILL),
			// an enemy AI skill, then the normal turn order. Returns false only when advancing
			// turns ends the battle.
			ReadySkill playerReadySkill = null;
			ReadySkill enemyReadySkill = null;
			ReadySkill readySkill = null;

			// A skill reserved by the player takes precedence over AUTO_SKILL; its slot is the
			// actor's own reserve index.
			if ( m_gameSkillContainer.IsReservedActor )
			{
				Actor sActor = m_gameSkillContainer.GetSkillActor();
				if( sActor != null)
				{
					Skill s = sActor.GetElement<Skill>();
					playerReadySkill = new ReadySkill(sActor,
						s.GetReserveIndex(),  s.GetSkillByIndex(s.GetReserveIndex()));
				}
			}
			else if( AUTO_SKILL)
			{
				playerReadySkill = ProcessSkillAI(m_friendly, m_enemy);
			}

			// The enemy side always rolls for a skill, even when a player skill is ready.
			enemyReadySkill = ProcessSkillAI(m_enemy, m_friendly);

			// When both sides have a skill, IsSkillFirst alternates the winner: true picks the
			// player's and sets it false, so the next tie goes to the enemy. A lone player skill
			// sets it false and a lone enemy skill sets it true, so the other side wins the next
			// tie.
			if( playerReadySkill != null && enemyReadySkill != null)
			{
				if (m_gameFlow.IsSkillFirst)
				{
					readySkill = playerReadySkill;
					m_gameFlow.IsSkillFirst = false;
				}
				else
				{
					readySkill = enemyReadySkill;
					m_gameFlow.IsSkillFirst = true;
				}
			}

			else if( playerReadySkill != null)
			{
				readySkill = playerReadySkill;
				m_gameFlow.IsSkillFirst = false;
			}

			else if( enemyReadySkill != null)
			{
				readySkill = enemyReadySkill;
				m_gameFlow.IsSkillFirst = true;
			}

			// The chosen slot is reserved on its actor and dropped from the container's
			// reservations, so executeTurn later reads it through GetReserveIndex.
			if ( readySkill != null)
			{
				PlayActor = readySkill.SkillActor;
				Skill startReserve = PlayActor.GetElement<Skill>();
				startReserve.Reserve(readySkill.SkillIndex);

				m_gameSkillContainer.RemoveReserveSkill(PlayActor, readySkill.SkillIndex);
				return true;
			}

			// No skill chosen: take the next actor from GameFlow, advancing turns up to 1000 times
			// until one is ready. If a step ends the battle, its state is stored and false
			// returned.
			PlayActor = m_gameFlow.GetPlayer();
			{
				for (int i = 0; i < 1000 && PlayActor == null; ++i)
				{
					m_gameFlow.ProcessTurn();
					UpdateSkillContainer();
					m_lastGameState = getGameState();
					if(m_lastGameState != E_GameState.Progress)
					{
						return false;
					}
					PlayActor = m_gameFlow.GetPlayer();
				}
			}
			return true;
		}

		/// <summary>
		/// Decides from current live actors whether a skill would have an effect: attacks and
		/// debuffs need any live target, buffs any live ally, heals an ally below max HP, debuff
		/// removal a debuffed ally, buff removal a buffed target, the combined type a hurt or
		/// debuffed ally. Any other type leaves both delegates null and returns false.
		/// </summary>
		bool CheckSkillEnable(UnitSkill skill, ActionSet attacker, ActionSet target)
		{
			System.Action<Actor> ActToTarget = null;
			System.Action<Actor> ActToAttacker = null;

			bool IsEnable = false;
			switch (skill.skill_type)
			{
				case UnitSkill.SkillType.SKILL_ATTACK:
					ActToTarget = delegate (Actor liveActor)
					{
						IsEnable = true;
					};
					break;

				case UnitSkill.SkillType.SKILL_HEAL:
					ActToAttacker = delegate (Actor liveActor)
					{
						Status st = liveActor.GetElement<Status>();
						if ( st.HP < st.HPMax)
						{
							IsEnable = true;
						}
					};
					break;

				case UnitSkill.SkillType.SKILL_BUFF:
					ActToAttacker = delegate (Actor liveActor)
					{
						IsEnable = true;
					};
					break;

				case UnitSkill.SkillType.SKILL_DEBUFF:
					ActToTarget = delegate (Actor liveActor)
					{
						IsEnable = true;
					};
					break;

				case UnitSkill.SkillType.SKILL_REMOVE_DEBUFF:
					ActToAttacker = delegate (Actor liveActor)
					{
						SkillOption so = liveActor.GetElement<SkillOption>();
						if( so.IsDebuff() == true)
						{
							IsEnable = true;
						}
					};
					break;

				case UnitSkill.SkillType.SKILL_REMOVE_BUFF:
					ActToTarget = delegate (Actor liveActor)
					{
						SkillOption so = liveActor.GetElement<SkillOption>();
						if (so.IsBuff() == true)
						{
							IsEnable = true;
						}
					};
					break;

				case UnitSkill.SkillType.SKILL_REMOVE_DEBUFF_AND_HEAL:
					ActToAttacker = delegate (Actor liveActor)
					{
						Status st = liveActor.GetElement<Status>();
						if (st.HP < st.HPMax)
						{
							IsEnable = true;
						}
						SkillOption so = liveActor.GetElement<SkillOption>();
						if (so.IsDebuff() == true)
						{
							IsEnable = true;
						}
					};
					break;
			}

			if( ActToTarget != null)
				target.Handler.ForeachLiveActors(ActToTarget);
			if( ActToAttacker != null)
				attacker.Handler.ForeachLiveActors(ActToAttacker);

			return IsEnable;
		}

		/// <summary>
		/// Returns a random usable skill for the attacker side, or null when none is chosen.
		/// </summary>
		ReadySkill ProcessSkillAI(ActionSet attacker, ActionSet target)
		{
			List<ReadySkill> liveActorList = new List<ReadySkill>();

			// Null, dead and stunned actors are skipped; each remaining actor offers slots 0 and 1
			// when that slot's turn data is at zero turns and CheckSkillEnable passes.
			foreach (Actor actor in attacker.Handler.Actors)
			{
				if (actor == null)
				{
					continue;
				}
				
				if( actor.ActorState == E_ActorState.DEATH)
				{
					continue;
				}

				SkillOption so = actor.GetElement<SkillOption>();
				SkillOptionData stun = so.GetSkillOption(SKILL_OPTION_TYPE.STUN);
				if ( stun != null)
				{
					continue;
				}

				Skill s = actor.GetElement<Skill>();
				TurnSkillData turnData1 = s.GetTurnSkillData(0);
				TurnSkillData turnData2 = s.GetTurnSkillData(1);

				if ( turnData1 != null && 
					turnData1.IsZeroTurn() &&
					CheckSkillEnable(turnData1.Data, attacker, target)
					)
				{
					liveActorList.Add(new ReadySkill(actor, 0, turnData1.Data)); 
				}
				if (turnData2 != null && 
					turnData2.IsZeroTurn() &&
					CheckSkillEnable(turnData2.Data, attacker, target)
					)
				{
					liveActorList.Add(new ReadySkill(actor, 1, turnData2.Data));
				}
			}

			if (liveActorList.Count > 0)
			{
				// Buckets exist for each type from SKILL_ATTACK up to integer value 8;
				// percent-damage attacks share the SKILL_ATTACK bucket.
				Dictionary<UnitSkill.SkillType, List<ReadySkill>> skillDicionary = new Dictionary<UnitSkill.SkillType, List<ReadySkill>>();

				for (UnitSkill.SkillType skillType = UnitSkill.SkillType.SKILL_ATTACK; (int)skillType < 9; skillType++)
				{
					skillDicionary.Add(skillType, new List<ReadySkill>());
				}

				foreach (ReadySkill ready in liveActorList)
				{
					if( ready.SkillData.skill_type == UnitSkill.SkillType.SKILL_ATTACK_PERCENT_DAMAGE)
					{
						skillDicionary[UnitSkill.SkillType.SKILL_ATTACK].Add(ready);
					}
					else
					{
						skillDicionary[ready.SkillData.skill_type].Add(ready);
					}
				}

				// Buckets are tried in the order of search, each with the matching chance;
				// Random.Range(0, 100) yields 0 to 99, so < 80 passes 80 times in 100. The first
				// nonempty bucket that passes returns a random entry. Example: with only heal and
				// attack candidates, heal comes back 80% of the time and attack, at 100, the rest.
				int[] percent = { 80/*임시 피힐회복*/, 80, 75/*임시 디버프제거*/, 75/*임시 버프*/, 66, 100};
				UnitSkill.SkillType[] search = { UnitSkill.SkillType.SKILL_REMOVE_DEBUFF_AND_HEAL, UnitSkill.SkillType.SKILL_HEAL, UnitSkill.SkillType.SKILL_REMOVE_DEBUFF ,UnitSkill.SkillType.SKILL_BUFF,  UnitSkill.SkillType.SKILL_DEBUFF, UnitSkill.SkillType.SKILL_ATTACK };

				for ( int i = 0; i < percent.Length; ++i)
				{
					if(skillDicionary[search[i]].Count > 0 && UnityEngine.Random.Range(0, 100) < percent[i])
					{
						return skillDicionary[search[i]][UnityEngine.Random.Range(0, skillDicionary[search[i]].Count)];
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Ends a turn; returns at once when no mode is active or the mode's FSM is at EXIT.
		/// </summary>
		public void MotionEnd(ActionSet set, Actor actor)
		{
			IMode mode = m_toolkit.GameFrame.GetGameMode().CurrentMode;
			if ( mode == null)
			{
				return;
			}

			PVEBase baseMode = mode as PVEBase;
			if ( baseMode.GetFSM().GetCurStateID() == (int)GameState.E_StateID.EXIT)
			{
				return;
			}

			GameState.State curState = (GameState.State)baseMode.GetFSM().GetCurStateID();
			// A non-Battle state is only logged; processing continues.
			if ( curState != GameState.State.Battle)
			{
				Debug.LogError("MotionEnd Cur Game State is Not Battle!!");
			}

			if ( baseMode.GetModeType() == E_GameMode.PVP)
			{
				LogicWorld lw = IManager<LogicManager>.Instance.Get<LogicWorld>();

				// PVP bars show remaining team HP as a fraction, e.g. 600 of 1000 gives 0.6.
				float leftFill = (float)lw.mTotalCurMyTeamHP / (float)lw.mTotalMyTeamHP;
				float rightFill = (float)lw.mTotalCurEnemyTeamHP / (float)lw.mTotalEnemyTeamHP;

				GUIGamePanel panel = IManager<GUIManager>.Instance.GetGUIElement<GUIGamePanel>();
				panel.SetPVP_TopBarMyValue(leftFill);
				panel.SetPVP_TopBarEnemyValue(rightFill);
			}

			m_lastGameState = getGameState();
			

			// 승리 패배 체크

			if( baseMode.GetModeType() == E_GameMode.PVP)
			{
				PVPMode pvpBaseMode = baseMode as PVPMode;

				// When PVP time runs out with both teams still standing, the HP totals decide the
				// result.
				if( pvpBaseMode.IsEndBattleTime() == true && m_lastGameState == E_GameState.Progress)
				{
					m_lastGameState = GetPVPEndBattleTimeResult();
				}
			}

			// Progress ticks the actor's passives and starts the next turn directly, so MotionEnd
			// and executeTurn can call each other in a chain.
			if (m_lastGameState == E_GameState.Progress)
			{
				UpdateSkillContainer();
				m_gameFlow.SetUnitTickPassive(actor);
				executeTurn(baseMode.GetModeType());
			}
			else
			{
				chageGameState(m_lastGameState);
			}
				

			// The camera restore is queued on every path past the early returns, whether or not
			// the battle ended.
			TORROVEL.SingleMonoBehaviour<GameCamera>.Instance.Add<CameraRestoreEvent>(0.2f);
		}

		/// <summary>
		/// Sums live HP per side, truncating each actor's HP to int (150.7 counts as 150); a tie
		/// goes to Win.
		/// </summary>
		E_GameState GetPVPEndBattleTimeResult()
		{
			int MyTotHP = 0;
			m_friendly.Handler.ForeachLiveActors(delegate (Actor liveActor)
			{
				Status st = liveActor.GetElement<Status>();
				MyTotHP += (int)st.HP;
			});

			int EnemyTotHP = 0;
			m_enemy.Handler.ForeachLiveActors(delegate (Actor liveActor)
			{
				Status st = liveActor.GetElement<Status>();
				EnemyTotHP += (int)st.HP;
			});

			if ( MyTotHP >= EnemyTotHP )
			{
				return E_GameState.Win;
			}
			return E_GameState.Lose;

		}

		/// <summary>
		/// Checks in order: both sides empty with no next wave is Win; an empty friendly side is
		/// Lose, even when the enemy is also empty but a wave remains; an empty enemy side gives
		/// Win or NextWave by IsNextWave; otherwise Progress.
		/// </summary>
		E_GameState getGameState()
		{
			LogicWorld lwd = IManager<LogicManager>.Instance.Get<LogicWorld>();
			if (m_friendly.Handler.GetLiveActorCount() == 0 && 
				m_enemy.Handler.GetLiveActorCount() == 0 && 
				lwd.IsNextWave() == false)
			{
				return E_GameState.Win;
			}
			else if (m_friendly.Handler.GetLiveActorCount() == 0)
			{
				return E_GameState.Lose;
			}
			else if (m_enemy.Handler.GetLiveActorCount() == 0 && 
				lwd.IsNextWave() == false)
			{
				return E_GameState.Win;
			}
			else if ( m_enemy.Handler.GetLiveActorCount() == 0 && 
				lwd.IsNextWave() == true)
			{
				return E_GameState.NextWave;
			}
			return E_GameState.Progress;
		}

		/// <summary>
		/// Win and Lose set the result type on FSM state 5, cast to GameState_Result, and make 5
		/// the next goal; NextWave sets goal 3; Progress changes nothing.
		/// </summary>
		void chageGameState(E_GameState gameState)
		{
			LogicWorld lw = IManager<LogicManager>.Instance.Get<LogicWorld>();

			IMode mode = m_toolkit.GameFrame.GetGameMode().CurrentMode;
			if (mode == null) { return; }
			PVEBase baseMode = mode as PVEBase;

			GameStateFSM fsm = baseMode.GetFSM();

			const int result = 5;
			switch (gameState)
			{
			case E_GameState.Win:
				GameState_Result result_state = ((FSM)(fsm)).GetState(result) as GameState_Result;
				result_state.SetResult(GameState_Result.eResultType.BATTLE_WIN);
				baseMode.GetFSM().NextStateGoalID = result;
				break;

			case E_GameState.Lose:
				GameState_Result result_state2 = ((FSM)(fsm)).GetState(result) as GameState_Result;
				result_state2.SetResult(GameState_Result.eResultType.BATTLE_LOSE);
				baseMode.GetFSM().NextStateGoalID = result;
				break;

			case E_GameState.NextWave:
				fsm.NextStateGoalID = 3;
				break;
			}
		}

		public void ShowSpeechBubble(Actor actor)
		{
			GUIGamePanel panel = IManager<GUIManager>.Instance.GetGUIElement<GUIGamePanel>();
			panel.ShowSpeechBubble();
		}

		/// <summary>
		/// Also clears the skill name StartSkill put on the panel.
		/// </summary>
		public void HideSpeechBubble(Actor actor)
		{
			GUIGamePanel panel = IManager<GUIManager>.Instance.GetGUIElement<GUIGamePanel>();
			panel.HideSpeechBubble();
			panel.SetSkillName(string.Empty);
		}
		
		/// <summary>
		/// Ends the given side's turn through HandlerExtension, then refreshes skill availability.
		/// </summary>
		void turnEnd(ActionSet set)
		{
			HandlerExtension.TurnEnd(set.Handler, set.ActionProc);
			UpdateSkillContainer();
		}

		/// <summary>
		/// Points m_select at the side whose Actors array holds PlayActor by reference; if neither
		/// does, m_select is left unchanged.
		/// </summary>
		void SetTurnPhase()
		{
			if ( System.Array.Find<Actor>(m_friendly.Handler.Actors, 
				delegate(Actor a) { return a == PlayActor; } ) != null)
			{
				m_select = m_friendly;
			}
			else if (System.Array.Find<Actor>(m_enemy.Handler.Actors,
				delegate (Actor a) { return a == PlayActor; }) != null)
			{
				m_select = m_enemy;
			}
		}

		/// <summary>
		/// One turn: pick an actor, refresh team-size passives and statuses, then skip, cast or
		/// attack. Actors in UNUSUAL_CONDITION go straight to MotionEnd; reserve index -1 means a
		/// plain attack, and a skill that fails to start falls back to attacking.
		/// </summary>
		public void executeTurn(E_GameMode CurGameMode)
		{
			Log.Write("EXECUTE TURN!!!!");
			// False means the battle ended while advancing turns, so m_lastGameState already holds
			// the outcome.
			if ( PlayerSelect() == false)
			{
				chageGameState(m_lastGameState);
				return;
			}

			SetTeamCount();

			m_gameFlow.UpdateStatus();
			SetTurnPhase();
			if (PlayActor.ActorState == E_ActorState.UNUSUAL_CONDITION)
			{
				MotionEnd(m_select, PlayActor);
				return;
			}

			Skill skill = PlayActor.GetElement<Skill>();
			int skillIndex = skill.GetReserveIndex();
			if (skillIndex == -1)
			{
				Attack(PlayActor);
				return;
			}

			if (PlayActor == null)
			{
				TORROVEL.SingleMonoBehaviour<Game.Network.Http>.Instance.SendLog("Unity", "executeTurn PlayActor NULL");
				return;
			}

			bool start = StartSkill(PlayActor, skillIndex);
			if (start == false)
			{
				Attack(PlayActor);
				return;
			}
			UpdateSkillContainer();
		}

		/// <summary>
		/// Counts each side's live actors first, then gives every live actor its own side's count,
		/// so passives see the full team size; e.g. three live friendlies each get 3.
		/// </summary>
		void SetTeamCount()
		{
			int friendCount = 0;
			int enemyCount = 0;

			m_friendly.Handler.ForeachLiveActors(delegate(Actor liveActor)
			{
				++friendCount;
			});

			m_enemy.Handler.ForeachLiveActors(delegate(Actor liveActor)
			{
				++enemyCount;
			});

			m_friendly.Handler.ForeachLiveActors(delegate (Actor liveActor)
			{
				PassiveSkill p = liveActor.GetElement<PassiveSkill>();
				p.UpdatePassiveSkill();
				p.SetPassiveOurTeam(friendCount);
			});

			m_enemy.Handler.ForeachLiveActors(delegate (Actor liveActor)
			{
				PassiveSkill p = liveActor.GetElement<PassiveSkill>();
				p.UpdatePassiveSkill();
				p.SetPassiveOurTeam(enemyCount);
			});
		}

		/// <summary>
		/// Plays the skill in the given slot, restores that slot's turn counter, starts the side's
		/// global cooldown and shows the skill name. Returns false without playing when PlayActor
		/// is null or the slot holds no skill.
		/// </summary>
		public bool StartSkill(Actor actor, int SkillSlotIndex)
		{
			if (PlayActor == null)
			{
				TORROVEL.SingleMonoBehaviour<Game.Network.Http>.Instance.SendLog("Unity", "StartSkill PlayActor NULL");
				return false;
			}


			Skill skill = actor.GetElement<Skill>();
			UnitSkill skillData = skill.GetSkillByIndex(SkillSlotIndex);
			if ( skillData == null)
			{
				Debug.LogError("StartSkill SkillData NULL");
				return false;
			}

			ActionSet set = GetAction(actor.ActorType);

			m_combat.PlaySkill(this, skillData, actor, set, FrameToolkit.mbSkillCutinSimple);

			skill.RestoreTurn(SkillSlotIndex);
			m_gameSkillContainer.SetGlobalCooldown(actor.ActorType, GameInt.GetInt(67));
			UpdateSkillContainer();

			// The name is cut at its first "Lv": "Slash Lv3" becomes "Slash ", keeping the
			// trailing space.
			string skillName = GameText.GetText(skillData.NameStringIndex);
			if (skillName.IndexOf("Lv") != -1)
				skillName = skillName.Substring(0, (skillName.IndexOf("Lv")));
			GUIGamePanel panel = IManager<GUIManager>.Instance.GetGUIElement<GUIGamePanel>();
			panel.SetSkillName(skillName);


			if(actor.ActorType == E_ActorType.FRIENDLY)
			{
				IsSkillFlag = false;
			}

		
			return true;
		}

		/// <summary>
		/// Swaps m_select to the other side; any value other than m_friendly becomes m_friendly.
		/// </summary>
		void changeTurnPhase()
		{
			m_select = (m_select == m_friendly) ? m_enemy : m_friendly;
		}

		/// <summary>
		/// Plays a normal attack using the set of the actor's own side.
		/// </summary>
		void Attack(Actor actor)
		{
			ActionSet set = GetAction(actor.ActorType);
			m_combat.PlayAttack(this, actor, set);
		}

		#endregion
	}
}

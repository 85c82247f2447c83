/*
 * Owns one battle's world: the stage row, its Wave objects and the current wave, one actor Handler
 * per side and the queue of pending entry moves. Load_Stage or Load_PVP sets the mode and handlers
 * and builds the waves. The Formation methods then spawn actors through RenderActors, register
 * them with their handler and HUD, and let setEntry place each one either on its spot or 1000
 * units off it with a MoveData queued. EndWaveDirecting turns the queued moves into jump directing
 * and, once the directing manager reports the end, runs the end step. In PvP it also keeps each
 * side's total and current HP sums for the gauge.
 */
using Game.Directing;
using Game.Relation;
using Share;
using UnitData = Game.Table.Unit;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Game.Battle
{
    public class LogicWorld : GameLogicIElement
    {
        /// <summary>
        /// One pending entry: the actor and the spot it jumps to from its offset start.
        /// </summary>
        public struct MoveData
        {
            public Actor actor;
            public UnityEngine.Vector3 target;

            public void Clear()
            {
                actor = null;
            }
        }

        private Table.Stage m_stage;
        private Wave[] m_waves;
        private Wave m_current;
        private Handler[] m_handlers;
        private List<MoveData> m_moveData = new List<MoveData>();
        private System.Action m_endWave;
        private System.Action<int> m_endSetMonster;
        /// <summary>
        /// Bounds of the random wait before each queued actor's jump, defaulting to 0 and 1.
        /// </summary>
        public float EXT_MonsterJumpTimeMin;
        public float EXT_MonsterJumpTimeMax = 1f;

        //PvP 체력 게이지 데이터
        public int mTotalMyTeamHP;
        public int mTotalEnemyTeamHP;
        /// <summary>
        /// UpdateStartPvPGague sums the starting totals once, and OnEvent_ChageHPGague rebuilds
        /// these current totals. Each actor's HP is cast to int, dropping fractions.
        /// </summary>
        public int mTotalCurMyTeamHP;
        public int mTotalCurEnemyTeamHP;
        /// <summary>
        /// Stays MAX until Load_Stage or Load_PVP sets STAGE or PVP. The HP gauge event works only
        /// in PVP, and the mode is passed on to RenderActors.
        /// </summary>
        Share.Const_GameMode.E_GameMode m_gameMode = Const_GameMode.E_GameMode.MAX;
        
        public LogicWorld()
        {
            MyLogicState = LogicState.World;
            IsDefault = true;
        }

        public Wave CurrentWave
        {
            get { return m_current; }
        }

        public int CurrentWaveIndex
        {
            get
            {
                // -1 until the first PlayWave.
                if(m_current != null)
                {
                    return m_current.WaveIndex;
                }
                return -1;
            }
        }
        /// <summary>
        /// Returns null when no waves are loaded or index is past the end. Load_Stage also leaves a
        /// slot null for a wave missing from the table.
        /// </summary>
        public Wave GetWaveData(int index)
        {
            if (m_waves == null)
                return null;

            if (m_waves.Length <= index)
                return null;

            return m_waves[index];
        }

        public Table.Stage StageData
        {
            get { return m_stage; }
        }

        public int WaveCount
        {
            // Read from the stage row, not from m_waves; in PvP, m_waves holds one wave whatever
            // this says.
            get { return m_stage.WaveCount; }
        }

        public System.Action EndWaveDelegate
        {
            get { return m_endWave; }
            set { m_endWave = value; }
        }
        public System.Action<int> EndSetMonsterDelegate
        {
            get { return m_endSetMonster; }
            set { m_endSetMonster = value; }
        }
        public override void OnBegin()
        {
            mTotalMyTeamHP = 0;
            mTotalEnemyTeamHP = 0;
            mTotalCurMyTeamHP = 0;
            mTotalCurEnemyTeamHP = 0;
            // Two slots indexed by the numeric value of the handler's actor type. OnBegin must run
            // before a Load method fills them.
            m_handlers = new Handler[2];
        }

        public override void OnUpdate()
        {
        }

        public override void OnEnd()
        {
            mTotalMyTeamHP = 0;
            mTotalEnemyTeamHP = 0;
            mTotalCurMyTeamHP = 0;
            mTotalCurEnemyTeamHP = 0;

            for (int i = 0; i < m_moveData.Count; i++)
            {
                m_moveData[i].Clear();
            }
            m_moveData.Clear();
        }

        /// <summary>
        /// Adds to the starting totals rather than resetting them, so it belongs after both sides
        /// are formed and should run once per battle. OnBegin and OnEnd zero the totals.
        /// </summary>
        public void UpdateStartPvPGague()
        {
            Handler myTeamHandler = GetHandler(E_ActorType.FRIENDLY);
            myTeamHandler.Foreach<Actor>((actor) =>
            {
                Status status = actor.GetElement<Status>();
                mTotalMyTeamHP += (int)status.HP;
            });

            Handler enemyTeamHandler = GetHandler(E_ActorType.ENEMY);
            enemyTeamHandler.Foreach<Actor>((actor) =>
            {
                Status status = actor.GetElement<Status>();
                mTotalEnemyTeamHP += (int)status.HP;
            });
        }

        /// <summary>
        /// Builds a single ARENA wave in memory from the enemy arrays instead of reading waves from
        /// the table. Every per-monster array must hold at least EnemyMonsterIndex.Length entries,
        /// or the copy loop throws IndexOutOfRangeException.
        /// </summary>
        public void Load_PVP(int Stageindex, Handler friendly, Handler enemy, 
            int[] EnemyMonsterIndex, int[] EnemyMonsterLevel, int[] EnemyMonsterLovePoint, int[] EnemyLeaderSkillLevel, int[] EnemySkill1Level, int[] EnemySkill2Level, int EnemyFormation, int EnemyFormationLevel)
        {
            m_gameMode = Const_GameMode.E_GameMode.PVP;
            setHandler(friendly);
            setHandler(enemy);

            m_stage = Game.Table.Manager.Get<Table.Stage>(Stageindex);
            m_waves = new Wave[1];//NOTE: 1WAve없으면 시작이 안된다.
            m_waves[0] = new Wave();


            Table.Wave WaveData = new Table.Wave();

            {
                WaveData.WaveType = E_WaveType.ARENA;

                WaveData.BGM = "Data/Sound/BGM/Bgm_Digi_PVP_Waiting.wav";
                WaveData.BGMVolume = 0.5f;

                WaveData.Formation = EnemyFormation;

                int MonsterMaxSize = EnemyMonsterIndex.Length;
                WaveData.MonsterIndex = new int[MonsterMaxSize];
                WaveData.MonsterLevel = new int[MonsterMaxSize];
                WaveData.MonsterLovePoint = new int[MonsterMaxSize];
                WaveData.MonsterLeaderSkillLevel = new int[MonsterMaxSize];
                WaveData.MonsterSkill1Level = new int[MonsterMaxSize];
                WaveData.MonsterSkill2Level = new int[MonsterMaxSize];
                WaveData.FormationLevel = EnemyFormationLevel;

                // 상대방 정보 설정
                for (int i = 0; i < MonsterMaxSize; ++i)
                {
                    WaveData.MonsterIndex[i] = EnemyMonsterIndex[i];
                    WaveData.MonsterLevel[i] = EnemyMonsterLevel[i];
                    WaveData.MonsterLovePoint[i] = EnemyMonsterLovePoint[i];
                    WaveData.MonsterLeaderSkillLevel[i] = EnemyLeaderSkillLevel[i];
                    WaveData.MonsterSkill1Level[i] = EnemySkill1Level[i];
                    WaveData.MonsterSkill2Level[i] = EnemySkill2Level[i];
                }
            }
            
            m_waves[0].Create(this, WaveData, 0);
        }
        
        public void Load_Stage(int Stageindex, Handler friendly, Handler enemy)
        {
            m_gameMode = Const_GameMode.E_GameMode.STAGE;
            setHandler(friendly);
            setHandler(enemy);

            m_stage = Game.Table.Manager.Get<Table.Stage>(Stageindex);
            // Creates one Wave per WaveIndex entry in table order, so wave i sits at slot i.
            m_waves = new Wave[m_stage.WaveCount];
            for (int i = 0; i < m_stage.WaveCount; i++)
            {
                int waveIndex = m_stage.WaveIndex[i];
                Table.Wave waveData = Game.Table.Manager.Get<Table.Wave>(waveIndex);
                if (waveData == null)
                    continue;

                m_waves[i] = new Wave();
                m_waves[i].Create(this, waveData, i);
            }
        }

        public void End()
        {
        }

        public void NextWave()
        {
            FadeDirecting();
        }

        /// <summary>
        /// True while another slot follows the current wave; with three waves and current index 2,
        /// 3 &gt;= 3 gives false. A current wave must exist.
        /// </summary>
        public bool IsNextWave()
        {
            return (m_current.WaveIndex + 1 >= m_waves.Length) ? false : true;
        }

        /// <summary>
        /// Forms the five slots of the selected team. Empty slots are skipped, and each formed unit
        /// gets the team's TeamBatch row.
        /// </summary>
        public void FormationFriendly(Game.Lobby.eTeamUseType UseType)
        {
            var team = IManager<UserManager>.Instance.Get<Game.User.Team>();
            for (int i = 0; i < 5; i++)
            {
                var draderex = team.GetDraderex(UseType, team.GetSelectTeamIndex(UseType), i);
                if (draderex == null)
                    continue;

                int formationIndex = team.GetFormationIndex(UseType, team.GetSelectTeamIndex(UseType));
                var batchData = Game.Table.Manager.Get<Table.TeamBatch>(formationIndex);
                FormationFriendly(i, draderex, batchData);
            }
        }

        /// <summary>
        /// Recomputes only the changed actor's side, starting from zero and summing HP over every
        /// actor in that side's handler; friendly HPs of 120.7 and 80 give 120 + 80 = 200. Does
        /// nothing outside PvP or for a null actor.
        /// </summary>
        void OnEvent_ChageHPGague(Actor TargetActor)
        {
            if (m_gameMode != Const_GameMode.E_GameMode.PVP)
                return;

            if (TargetActor == null)
                return;

            E_ActorType eActorType = TargetActor.ActorType;

            Handler actorHandler = GetHandler(eActorType);
            if (eActorType == E_ActorType.FRIENDLY)
                mTotalCurMyTeamHP = 0;
            else
                mTotalCurEnemyTeamHP = 0;

            actorHandler.Foreach<Actor>((actor) =>
            {
                Status status = actor.GetElement<Status>();
                if (eActorType == E_ActorType.FRIENDLY)
                {
                    mTotalCurMyTeamHP += (int)status.HP;
                }
                else if (eActorType == E_ActorType.ENEMY)
                {
                    mTotalCurEnemyTeamHP += (int)status.HP;
                }
            });
        }

        /// <summary>
        /// Spawns a player unit, hooks its HP event and puts it in handler slot index. It then
        /// places the unit through setEntry from its current view position and adds a friend HUD.
        /// Finally it marks the unit created, enables it and starts idle.
        /// </summary>
        public Actor FormationFriendly(int index, Game.User.DraderexItem unitBase, Table.TeamBatch batchData)
        {
            RenderActors Renderer = RenderManager.Get<RenderActors>();
            Actor actor = Renderer.AddPlayerUnit(m_gameMode, index, unitBase, batchData, 0.7f);

            actor.Observer.ChanageHpGagueEvent = OnEvent_ChageHPGague;

            Handler handler = GetHandler(actor.ActorType);
            handler.SetActor(index, actor);

            setEntry(actor, actor.View.GetPosition());
            GUIActorStatus UIActorStatus = GetGUIElement<GUIActorStatus>();
            UIActorStatus.AddFriendHUD(actor);

            actor.Created();
            actor.SetEnable(true);

            AnimationControl animControll = actor.GetElement<AnimationControl>();
            animControll.Play("idle", null);
            return actor;
        }

        public void FormationEnemy(int index, Game.User.DraderexItem unitBase, Table.TeamBatch batchData, float offset, int formationIndex, int formationLevel)
        {
            RenderActors Renderer = RenderManager.Get<RenderActors>();
            Actor actor = Renderer.AddEnemy(m_gameMode, index, unitBase, batchData, offset, formationIndex, formationLevel);

            actor.Observer.ChanageHpGagueEvent = OnEvent_ChageHPGague;

            Handler handler = GetHandler(actor.ActorType);
            handler.SetActor(index, actor);

            // Enemy spots come from the batch row, with x scaled by offset; Xpos 300 with offset
            // -1 gives x = -300.
            UnityEngine.Vector3 pos = new UnityEngine.Vector3(batchData.Xpos[index] * offset, batchData.Ypos[index], 0f);
            setEntry(actor, pos);

            GUIActorStatus UIActorStatus = GetGUIElement<GUIActorStatus>();

            // MONSTER units get the plain enemy HUD, and every other enemy type gets the boss HUD.
            if (actor.UnitBase.Data.EnemyType == UnitData.EEnemyType.MONSTER)
                UIActorStatus.AddEnemyHUD(actor);
            else
                UIActorStatus.AddBossHUD(actor);

            actor.Created();
            actor.SetEnable(true);

            AnimationControl animControll = actor.GetElement<AnimationControl>();
            animControll.Play("idle", null);
        }
        /// <summary>
        /// Unregisters the actor through RemoveActorByHandler, then destroys its game object.
        /// </summary>
        public void RemoveActor(Actor actor)
        {
            RemoveActorByHandler(actor);

            UnityEngine.Object.Destroy(actor.Object);
        }

        /// <summary>
        /// Keeps the game object: removes the HUD, clears observers and skill options, and frees
        /// the handler slot at actor.Offset.
        /// </summary>
        public void RemoveActorByHandler(Actor actor)
        {
            Handler handler = GetHandler(actor.ActorType);

            GUIActorStatus UIActorStatus = GetGUIElement<GUIActorStatus>();
            UIActorStatus.RemoveHUD(actor);
            
            actor.Observer.ClearObserver();
            actor.GetElement<SkillOption>().ClearSkillOption();

            handler.RemoveActor(actor.Offset);

        }

        /// <summary>
        /// Ends the running wave before starting the new one. index must be in range with a
        /// non-null slot, and the method always returns true.
        /// </summary>
        public bool PlayWave(int index)
        {
            if(m_current != null)
            {
                m_current.EndWave();
            }
            m_current = m_waves[index];
            m_current.StartWave();
            return true;
        }

        public void LoadMap()
        {
            RenderMap renderMap = RenderManager.Get<RenderMap>();
            renderMap.LoadMap(m_stage);
        }
        
        public void EndSetMonsters(int formationIndex)
        {
            // EndSetMonsterDelegate must be set before this is reached.
            m_endSetMonster(formationIndex);
        }

        public void EndWaveDirecting()
        {
            EndWaveDirecting(new System.Action(endMoveDirecting));
        }

        /// <summary>
        /// Each queued move becomes a directing group: a random wait, jump-start, a jump to the
        /// target, jump-end and a switch back to idle. Any running EndProc is stopped by name
        /// before a new one starts, so endProc runs once, for the latest call. The queue is emptied
        /// after scheduling.
        /// </summary>
        public void EndWaveDirecting(System.Action endProc)
        {
            foreach (MoveData a in m_moveData)
            {
                SortGroupDirecting group = new SortGroupDirecting();
                {
                    group.Add(new ObjectWait(UnityEngine.Random.Range(EXT_MonsterJumpTimeMin, EXT_MonsterJumpTimeMax)));
                    ActorAnimation animationStart = new ActorAnimation(a.actor, "jump-start");
                    group.Add(animationStart);
                    ActorJumpMove jumpMove = new ActorJumpMove(a.actor, null, a.actor.Direction, a.target, 0.25f, 50f);
                    group.Add(jumpMove);
                    ActorAnimation animationEnd = new ActorAnimation(a.actor, "jump-end");
                    group.Add(animationEnd);
                    ActorAnimationChange animationBack = new ActorAnimationChange(a.actor, "idle");
                    group.Add(animationBack);
                }
                IManager<Game.Directing.Manager>.Instance.AddMultiple<SortGroupDirecting>(group);
            }
            StopCoroutine("EndProc");
            StartCoroutine("EndProc", endProc);
            m_moveData.Clear();
        }

        IEnumerator EndProc(System.Action endProc)
        {
            while (true)
            {
                // Waits before the first check, so endProc runs at least 0.2 seconds later even
                // with nothing queued.
                yield return new UnityEngine.WaitForSeconds(0.2f);
                if (IManager<Game.Directing.Manager>.Instance.IsDirectEnd()) break;
            }
            endProc();
            yield break;
        }

        public int GetDialogueIndex(E_DialogueType dialogueType)
        {
            if (m_current == null)
                return -1;

            // START takes the wave's start dialogue index and any other type takes the end index;
            // the result is -1 before any wave.
            int DialogIndex = dialogueType == E_DialogueType.START ? m_current.Data.DialogueStartIndex : m_current.Data.DialogueEndIndex;
            return DialogIndex;
        }
        #region StageFlow

        /// <summary>
        /// Fades out, then fades in with nextStep, which plays the next wave and shows its 1-based
        /// number. From wave index 0 it plays wave 1, and the panel shows 2.
        /// </summary>
        private void FadeDirecting()
        {
            GUIBlackScreen fade = GetGUIElement<GUIBlackScreen>();
            System.Action nextStep = new System.Action(() =>
            {
                PlayWave(m_current.WaveIndex + 1);

                //NOTE : 다음 스테이지의 정보로 UI변경
                GUIGamePanel ui_gamePanel = GetGUIElement<GUIGamePanel>();
                ui_gamePanel.SetWave(m_current.WaveIndex + 1);
            });

            fade.FadeOut(null);
            fade.FadeIn(nextStep);
        }
        
        private void endMoveDirecting()
        {
            // A wave with a start dialogue shows it first and hands m_endWave on; otherwise
            // m_endWave runs now.
            if(IsDialogueSceneWave(m_current.Data.DialogueStartIndex))
            {
                ModeFunction.ShowSceneDialogue(E_DialogueType.START, m_endWave);
            }
            else
            {
                m_endWave();
            }
        }

        /// <summary>
        /// 0 means no dialogue, and any other value, negative included, counts as one.
        /// </summary>
        public static bool IsDialogueSceneWave(int dialogueType)
        {
            if (dialogueType == 0)
                return false;

            return true;
        }
        #endregion

        public Handler GetHandler(E_ActorType actorType)
        {
            return m_handlers[(int)actorType];
        }

        private void setEntry(Actor actor, UnityEngine.Vector2 position)
        {
            // NORMAL and TUTORIAL entries place friends directly and make enemies jump in, while
            // other entry types swap the roles. A jumper starts 1000 units times DirectionValue
            // along x from its spot: DirectionValue -1 and x 200 start it at -800, with 200 queued
            // as the target.
            if (StageData.EntryType == E_StageEntryType.NORMAL || StageData.EntryType == E_StageEntryType.TUTORIAL)
            {
                if (actor.ActorType == E_ActorType.FRIENDLY)
                {
                    actor.View.Current.Position = position;
                }
                else
                {
                    float enterOffsetX = actor.DirectionValue * 1000f;
                    actor.View.Current.Position = new UnityEngine.Vector2(position.x + enterOffsetX, position.y);

                    MoveData movedata;
                    movedata = new MoveData();
                    movedata.actor = actor;
                    movedata.target = position;
                    m_moveData.Add(movedata);
                }
            }
            else
            {
                if (actor.ActorType == E_ActorType.FRIENDLY)
                {
                    float enterOffsetX = actor.DirectionValue * 1000f;
                    actor.View.Current.Position = new UnityEngine.Vector2(position.x + enterOffsetX, position.y);

                    MoveData movedata;
                    movedata = new MoveData();
                    movedata.actor = actor;
                    movedata.target = position;
                    m_moveData.Add(movedata);
                }
                else
                {
                    actor.View.Current.Position = position;
                }
            }
        }

        /// <summary>
        /// Drops queued moves without playing them.
        /// </summary>
        public void ClearMoveData()
        {
            m_moveData.Clear();
        }
        private void setHandler(Handler handler)
        {
            // A later handler of the same actor type replaces the earlier one.
            m_handlers[(int)handler.ActorType] = handler;
        }
    }
}

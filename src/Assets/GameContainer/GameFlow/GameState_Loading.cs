/*
 * Loads a battle in two steps. OnEnter chooses stage or PVP loading by mode type and passes
 * OnLoaded to Loading as the completion callback. For PVP it first copies the matched opponent's
 * units into per-slot arrays, which OnLoaded later hands to LogicWorld.Load_PVP. OnLoaded then
 * loads the world, sets up formation, team passives, PVP buffs, actors, map and wave display, and
 * disables observers. It initializes unit skills and spells last and finally sets the next FSM
 * goal. On leaving a PVP load, OnLeave shows the game panel and the unit skill panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Game.Battle;
using Game.GUI;


namespace Game
{
	internal class GameState_Loading : GameState
	{
		#region PVP 시 사용하는 변수
		/// <summary>
		/// These five-slot arrays hold opponent data, indexed in the matched user's ListDraderex
		/// order. They are read only by the PVP branch of OnLoaded.
		/// </summary>
		int[] mEnemyDradeRexIndex = new int[5];
		int[] mEnemyDradeRexLevel = new int[5];
		int[] mEnemyDradeRexLovePoint = new int[5];
		int[] mEnemyLeaderSkillLevel = new int[5];
		int[] mEnemySkill1Level = new int[5];
		int[] mEnemySkill2Level = new int[5];
		/// <summary>
		/// The defaults last only until PVP OnEnter copies the matched user's formation; they are
		/// never read outside PVP.
		/// </summary>
		int mEnemyFormation = 0;
		int mEnemyFormationLevel = 1;
		#endregion

		#region PVE, PVP 공통 함수
		public GameState_Loading(Game.Battle.PVEBase ModeBaseClass): base((int)E_StateID.LOADING)
		{
			m_ModeBaseClass = ModeBaseClass;			
		}

		public override void Initialize()
		{
		}

		public override void Uninitialize()
		{
			base.Uninitialize();
		}

		public override void OnMessage(string Message, params object[] p)
		{
		}
		
		/// <summary>
		/// Runs as the completion callback given to Loading. Every later step works on the Friendly
		/// and Enemy handlers that Load_PVP or Load_Stage received.
		/// </summary>
		private void OnLoaded()
		{
			
			Game.Battle.Handler Friendly =  m_ModeBaseClass.Friendly;
			Game.Battle.Handler Enemy =  m_ModeBaseClass.Enemy;
			
			Share.Const_GameMode.E_GameMode gameModeType = m_ModeBaseClass.GetModeType();
			int b_id = m_ModeBaseClass.StageIndex;
			LogicManager logicManager = IManager<LogicManager>.Instance;
			LogicWorld logic_world = logicManager.Get<LogicWorld>();

			// PVP passes the opponent arrays filled in OnEnter; every other mode loads from the
			// stage index alone.
			switch(gameModeType)
			{
			case Share.Const_GameMode.E_GameMode.PVP:
				{
					//  몬스터 소환
					logic_world.Load_PVP(
						//  배틀 정보
						b_id, 
						//  몬스터 정보
						Friendly, Enemy, 
						mEnemyDradeRexIndex, mEnemyDradeRexLevel, 
						mEnemyDradeRexLovePoint, 
						mEnemyLeaderSkillLevel, 
						mEnemySkill1Level, 
						mEnemySkill2Level, 
						mEnemyFormation, mEnemyFormationLevel);
				}
				break;
			default:
				{
					logic_world.Load_Stage(b_id, Friendly, Enemy);
				}
				break;
				
			}
			
			//  진형 형성
			//  진형 처리
            Game.Lobby.eTeamUseType teamUseType = Game.Lobby.eTeamUseType.TS_COMMON;
			// This repeats the team-type choice made in OnEnter. Infinity-tower stages use
			// TS_INFINITY and all others use TS_COMMON, which drives both the formation and the
			// team passive skills.
			if (IManager<Game.Relation.Manager>.Instance.StageType == E_StageType.INFINITYTOWER)
			{
                teamUseType = Game.Lobby.eTeamUseType.TS_INFINITY;
			}
			logic_world.FormationFriendly(teamUseType);

			Game.User.Team team = IManager<UserManager>.Instance.Get<Game.User.Team>();
			HandlerStatus.InitTeamPassiveSkill(teamUseType, Friendly, team, null, 0);	

			// This Stage row supplies Difficult for actor setup and WaveCount for the wave
			// display.
			Game.Table.Stage tbStage = Game.Table.Manager.Get<Game.Table.Stage>(b_id);
			
			Enemy.SetEnableObserver(false);	
			
			// PVP buff stats are added to the friendly actors' Status after the team passives and
			// before actor initialization.
			switch(gameModeType)
			{
			case Share.Const_GameMode.E_GameMode.PVP:
				{
					//  PVPOption 값 적용
					UpdatePvPBuff();					
                }
				break;
			}

			//  펫 초기화 처리
			if (IManager<Game.Relation.Manager>.Instance.StageType == E_StageType.INFINITYTOWER)
			{
				HandlerExtension.InitInfityActors(Friendly);
			}
			else
			{
				HandlerExtension.InitActors(Friendly, tbStage.Difficult);
			}
			
			//  맵 로드
			logic_world.LoadMap();
			
			GUIGamePanel GamePanelUI = IManager<GUIManager>.Instance.GetGUIElement<GUIGamePanel>();
			GamePanelUI.SetGameMode(gameModeType);
			
			{
				switch(gameModeType)
				{
				// PVP always shows wave 1 of 1. Other modes start at wave 1 of the stage's
				// WaveCount, so a stage with WaveCount 3 shows 1/3.
				case Share.Const_GameMode.E_GameMode.PVP:
					{
						GamePanelUI.SetWaveMax(1);
						GamePanelUI.SetWave(1);
					}
					break;
				default:
					{
						GamePanelUI.SetWaveMax(tbStage.WaveCount);
						GamePanelUI.SetWave(1);
					}
					break;
				}
			}
			
			//  옵져버 잠시 끄기.... 다시 초기화 하는 기분이니..
			Enemy.SetEnableObserver(false);
			
			// Friendly observers are switched off actor by actor, matching the Enemy handler call
			// above.
			Friendly.Foreach<Actor>((Actor actor) => 
			                        {
				actor.Observer.SetEnable(false);
				
			}); 
			
			
			// Unit skills and spells are initialized last, once both handlers are fully set up.
			UnitSkillContainer unit_skill_container = IManager<LogicManager>.Instance.Get<UnitSkillContainer>();
			unit_skill_container.Init(Friendly, Enemy);
			IManager<LogicManager>.Instance.Get<Spell>().Initialize(Friendly);


			// Only the goal ID is set; the FSM's transition check decides the actual move.
			GetFSM().NextStateGoalID = 2; 
		}

		/// <summary>
		/// For each used buff ID, adds that BuffShop row's atk, def, hp and spd to every friendly
		/// actor's Status sums. IDs with no row are skipped. For example, two buffs with atk 5 and
		/// 10 raise each actor's SumPvPBuffAtk by 15. Because the sums use +=, a second call would
		/// add the buffs again.
		/// </summary>
		private void UpdatePvPBuff()
		{
			Game.Battle.Handler Friendly =  m_ModeBaseClass.Friendly;
			List<int> buffUseIdxList = IManager<Game.Relation.Manager>.Instance.GetUsedPvPBuff();
			for(int i = 0; i < buffUseIdxList.Count; i++)
			{
				Game.Table.BuffShop BuffShopTB = Game.Table.Manager.Get<Game.Table.BuffShop>(buffUseIdxList[i]);
				if(BuffShopTB == null)
					continue;

				Friendly.Foreach<Game.Battle.Actor>((Game.Battle.Actor actor) =>
			    {
					Game.Battle.Status us = actor.GetElement<Game.Battle.Status>();
					{
						us.SumPvPBuffAtk += BuffShopTB.atk;
						us.SumPvPBuffDef += BuffShopTB.def;
						us.SumPvPBuffHP += BuffShopTB.hp;
						us.SumPvPBuffSpd += BuffShopTB.spd;
					}
			    });
			}

			// Every friendly actor gets this row's Value as PvPMulHPValue, or 0 when the row is
			// missing.
			Game.Table.IntegerValue Infi_HPMultiple = Game.Table.Manager.Get<Game.Table.IntegerValue>(61);
			float PvPHpMultipleValue = 0f;
			if(Infi_HPMultiple != null)
				PvPHpMultipleValue = Infi_HPMultiple.Value;

			Friendly.Foreach<Game.Battle.Actor>((Game.Battle.Actor actor) =>
			{
				Game.Battle.Status us = actor.GetElement<Game.Battle.Status>();
				{
					us.PvPMulHPValue = PvPHpMultipleValue;
				}
			});
		}

		private void OnLoadedPVP()
		{
		}
		

		/// <summary>
		/// Starts the load for the current mode and sets IsPvPMode to match. Modes other than
		/// STAGE, PVE and PVP start no load here, so OnLoaded is not passed for them.
		/// </summary>
		public override void OnEnter()
		{
			base.OnEnter();
			
			Game.Table.Stage tbStage = Game.Table.Manager.Get<Game.Table.Stage>(m_ModeBaseClass.StageIndex);
			Share.Const_GameMode.E_GameMode gameModeType = m_ModeBaseClass.GetModeType();
			Loading  loading = IManager<LogicManager>.Instance.Get<Loading>();
			switch(gameModeType)
			{
				case Share.Const_GameMode.E_GameMode.STAGE:
				case Share.Const_GameMode.E_GameMode.PVE:
			    {
					IManager<Game.Relation.Manager>.Instance.IsPvPMode = false;
					if (IManager<Game.Relation.Manager>.Instance.StageType == E_StageType.INFINITYTOWER)
					{
						loading.StartGame(tbStage, Game.Lobby.eTeamUseType.TS_INFINITY, new Action(OnLoaded));
					}
					else
					{
						loading.StartGame(tbStage, Game.Lobby.eTeamUseType.TS_COMMON, new Action(OnLoaded));
					}
			    }
			    break;
				case Share.Const_GameMode.E_GameMode.PVP:
			    {
					IManager<Game.Relation.Manager>.Instance.IsPvPMode = true;
                    // Each opponent unit is copied into the slot with the same index.
                    for (int i = 0, n = IManager<Game.Relation.Manager>.Instance.mMatchUser.ListDraderex.Count; i < n; i++)
					{
						Share.Packet.Draderex _data = IManager<Game.Relation.Manager>.Instance.mMatchUser.ListDraderex[i];
							mEnemyDradeRexIndex[i] = _data.DraderexIndex;
							mEnemyDradeRexLevel[i] = _data.Level;
							mEnemyDradeRexLovePoint[i] = _data.LovePoint;
							mEnemyLeaderSkillLevel[i] = _data.LeaderSkillLevel;
							mEnemySkill1Level[i] = _data.Skill1Level;
							mEnemySkill2Level[i] = _data.Skill2Level;
					}

					// The matched user's FormationType is offset by 4 before it is stored for
					// Load_PVP.
					mEnemyFormation = IManager<Game.Relation.Manager>.Instance.mMatchUser.FormationType + 4;
					mEnemyFormationLevel = IManager<Game.Relation.Manager>.Instance.mMatchUser.FormationLevel;

                    string sNickName = IManager<Game.Relation.Manager>.Instance.mMatchUser.NickName;

					int loader_index = 0;
					// The leader's unit index is taken from LeaderSlotIndex. A negative value or
					// one of 5 or more falls back to slot 0; for example, 7 uses
					// mEnemyDradeRexIndex[0].
					int SlotIndex = IManager<Game.Relation.Manager>.Instance.mMatchUser.LeaderSlotIndex;
                    if (SlotIndex < 0 || SlotIndex >= mEnemyDradeRexIndex.Length)
                       loader_index = mEnemyDradeRexIndex[0];
                    else
					    loader_index = mEnemyDradeRexIndex[SlotIndex];
					
					// When StartPVP returns false, an error box is shown, and closing it runs this
					// callback, which sets the goal to WINDOW.
					System.Action Callback_LoadFail = new Action(() =>
					                                 {
						GetFSM().NextStateGoalID =(int)E_StateID.WINDOW;
					});
					
					if(!loading.StartPVP(tbStage, loader_index, mEnemyDradeRexIndex, sNickName, new Action(OnLoaded)))
					{
						Game.GUI.MessageBox.ShowError(GameText.GetText(619), Callback_LoadFail);
					}
			    }
			    break;
			}
		}

		/// <summary>
		/// In PVP, the game panel and the skill panel are shown before leaving. Each bool check
		/// skips an element that isn't present.
		/// </summary>
		public override void OnLeave()
        {
            Share.Const_GameMode.E_GameMode gameModeType = m_ModeBaseClass.GetModeType();
            if (gameModeType == Share.Const_GameMode.E_GameMode.PVP)
            {
                Game.Battle.GUIGamePanel GamePanelUI = IManager<GUIManager>.Instance.GetGUIElement<GUIGamePanel>();
                Game.Battle.GUIUnitSkillContainer SkillPanelUI = IManager<GUIManager>.Instance.GetGUIElement<GUIUnitSkillContainer>();

                if (GamePanelUI)
                {
                    GamePanelUI.Show();
                }
                if (SkillPanelUI)
                {
                    SkillPanelUI.Show();
                }
            }
			
			base.OnLeave();
		}
		
		public override void UpdateState(float deltaTime)
		{
			base.UpdateState(deltaTime);
		}
		#endregion
	}
}

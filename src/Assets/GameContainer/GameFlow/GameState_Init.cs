/*
 * Sets up a battle when the INIT state is entered. It registers the GUI elements with GUIManager,
 * binds render components to scene objects found by name, and adds the logic modules to
 * LogicManager. It then sets the FSM goal to LOADING. The LogicWorld end-of-wave and
 * end-of-monster-set callbacks are taken from the ENTERSTAGE state. That state must therefore
 * already be registered in the same FSM as a GameState_EnterStage before OnEnter runs.
 */
using UnityEngine;

using Game;
using Game.Battle;
using Game.GUI;

namespace Game
{
	internal class GameState_Init : GameState
	{
		/// <summary>
		/// Stores the mode object in the base-class field, which the states use to read the mode
		/// type, stage index and handlers.
		/// </summary>
		public GameState_Init(Game.Battle.PVEBase ModeBaseClass)
			: base((int)E_StateID.INIT)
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

		public override void OnEnter()
		{
			base.OnEnter();

			GUIManager gui_mgr = IManager<GUIManager>.Instance;

			gui_mgr.AddGUIElement<GUIGameReward>("9900_GameRewardResult");
			gui_mgr.AddGUIElement<GUIBlackScreen>("9000_BlackScreen");
			gui_mgr.AddGUIElement<GUIActorStatus>("950_ActorStatus");
			gui_mgr.AddGUIElement<GUIDamageNumbers>("5000_DamageNumbers");
			gui_mgr.AddGUIElement<GUIGamePanel>("1000_GamePanel");
			gui_mgr.AddGUIElement<GUILoading>("9999_Loading");
			gui_mgr.AddGUIElement<GUIPVPLoading>("9999_PVPLoading");
			gui_mgr.AddGUIElement<GUIGamePVPReward>("9900_GamePVPRewardResult");
			gui_mgr.AddGUIElement<GUIUnitSkillContainer>("8700_UnitSkillPanel");
			gui_mgr.AddGUIElement<GUISpell>("8800_Spell");
			gui_mgr.AddGUIElement<GUITutorialStencilBox>("1000000_TutorialStencilBox");

			GameRenderManager render_mgr = IManager<GameRenderManager>.Instance;
			// GameObject.Find looks up active scene objects by exact name, so each render
			// component depends on a scene object with the matching name.
			render_mgr.Add<RenderActors>(GameObject.Find("RenderActors"));
			render_mgr.Add<RenderMap>(GameObject.Find("RenderMap"));
 			render_mgr.Add<RenderProjectile>(GameObject.Find("RenderProjectile"));
 			render_mgr.Add<RenderStageState>(GameObject.Find("RenderStageState"));
			render_mgr.Add<RenderSpell>(GameObject.Find("RenderSpell"));

			LogicManager logic_mgr = IManager<LogicManager>.Instance;
			logic_mgr.Add<Loading>();
			logic_mgr.Add<Reward>();
			// The returned LogicWorld is kept so its delegates can be wired to the ENTERSTAGE
			// state's handlers.
			LogicWorld lw = logic_mgr.Add<LogicWorld>();
			// These casts assume the state registered under ENTERSTAGE is a GameState_EnterStage;
			// any other type there makes the cast throw.
			lw.EndWaveDelegate = (((GameState_EnterStage)(((FSM)GetFSM()).GetState((int)GameState.E_StateID.ENTERSTAGE))).endWaveCallback);
			lw.EndSetMonsterDelegate = (((GameState_EnterStage)(((FSM)GetFSM()).GetState((int)GameState.E_StateID.ENTERSTAGE))).endSetMonsters);
			logic_mgr.Add<GameFlow>();
			logic_mgr.Add<GameSkillReserve>();
			logic_mgr.Add<UnitSkillContainer>();
			logic_mgr.Add<Spell>();
			logic_mgr.Add<LogicPlayOption>();
			logic_mgr.Add<SceneDialogue>();

			// Only the goal ID is set here; the move to LOADING happens when the FSM next checks
			// its transitions.
			GetFSM().NextStateGoalID =(int)E_StateID.LOADING;            	
		}

		public override void OnLeave()
		{
			base.OnLeave();
		}

		public override void UpdateState(float deltaTime)
		{
			base.UpdateState(deltaTime);
		}
	}
}

/*
 * Runs a stage battle. OnActive lets the base create the state machine and the friendly and enemy
 * handlers, registers the same seven game states as PVP mode and starts at INIT. It then points
 * targeting at the friendly handler and builds the game process.
 */
using UnityEngine;
using Shared;
using Share;
using Net;

namespace Game.Battle
{
	public class StageMode : PVEBase
	{
		// 探索战斗的流程
		public StageMode() : base()
			{ mModeType = Const_GameMode.E_GameMode.STAGE; }

		// 模式激活
		public override void OnActive()
		{ 
			base.OnActive();
			
			m_GameFSM.RegisterState( new GameState_Init( this ), new GameState_InitTrans() );
			m_GameFSM.RegisterState( new GameState_Battle( this ), new GameState_BattleTrans() );
			m_GameFSM.RegisterState( new GameState_StartStage( this ), new GameState_StartStageTrans() );
			m_GameFSM.RegisterState( new GameState_EnterStage( this ), new GameState_EnterStageTrans() );
			m_GameFSM.RegisterState( new GameState_Exit( this ), new GameState_ExitTrans() );
			m_GameFSM.RegisterState( new GameState_Loading( this ), new GameState_LoadingTrans() );
			m_GameFSM.RegisterState( new GameState_Result( this ), new GameState_ResultTrans() );
			
			m_GameFSM.SetCurrentState( (int)GameLogicState.INIT );
			
			// Needs m_friendly, which exists only after base.OnActive has run.
			Toolkit.Targetting.Init( m_friendly );
			OnInitializeGameProcess( Toolkit );
		}
	}
}

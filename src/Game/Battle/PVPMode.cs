/*
 * Runs a PVP battle with the same state machine setup as stage mode, plus a ten-minute countdown.
 * OnActive resets the timer, lets the base create the state machine and both actor handlers,
 * registers the game states and starts at INIT. Each update ticks the state machine and then the
 * countdown, which pushes the remaining minutes and seconds to the game panel.
 */
using UnityEngine;
using Shared;
using Share;
using Net;
using Game.GUI;

namespace Game.Battle
{
	public class PVPMode : PVEBase
	{
		public static float BattleTimeLimit = 600f;							// 战斗时限, 10分钟

		// 探索战斗的流程
		public PVPMode() : base()
			{ mModeType = Const_GameMode.E_GameMode.PVP; }

		// 战斗时间
		private float mCurBattleTime = 0f;							// 当前战斗时间(秒/CountDown)
		private bool mbEndBattleTime = false;							// 是否已经结束战斗计时

		public bool IsEndBattleTime()
		{ return mbEndBattleTime; }

		// 开始计时
		public void StartTimeProcess()
		{
			mbEndBattleTime = false;
			mCurBattleTime = 0f;
		}
	 
		// 死亡触发事件
		public override void OnDeath(Actor actor) { }
		
		// 模式激活
		public override void OnActive()
		{ 
			mCurBattleTime = 0f;									// 当前战斗时间(秒/CountDown)
			mbEndBattleTime = false;									// 是否已经结束战斗计时

			// Must come before RegisterState, since it creates m_GameFSM and the handlers used
			// below.
			base.OnActive();
			
			m_GameFSM.RegisterState( new GameState_Init( this ), new GameState_InitTrans() );
			m_GameFSM.RegisterState( new GameState_Battle( this ), new GameState_BattleTrans() );
			m_GameFSM.RegisterState( new GameState_StartStage( this ), new GameState_StartStageTrans() );
			m_GameFSM.RegisterState( new GameState_EnterStage( this ), new GameState_EnterStageTrans() );
			m_GameFSM.RegisterState( new GameState_Exit( this ), new GameState_ExitTrans() );
			m_GameFSM.RegisterState( new GameState_Loading( this ), new GameState_LoadingTrans() );
			m_GameFSM.RegisterState( new GameState_Result( this ), new GameState_ResultTrans() );

			m_GameFSM.SetCurrentState( (int)GameLogicState.INIT );
			
			Toolkit.Targetting.Init( m_friendly );
			OnInitializeGameProcess( Toolkit );
		}
		
		// 战斗时限
		private void EndBattleTime()
		{ mbEndBattleTime = true; }

		// 战斗时限倒数计时
		public void UpdateBattleLimitTime()
		{
			// Time only counts while the state machine is in RUN; in any other state the countdown
			// pauses.
			if( GetFSM().GetCurStateID() != (int)GameLogicState.RUN )
				return;

			mCurBattleTime += Time.deltaTime * TimeController.Instance.TimeScale;

			if( mCurBattleTime >= BattleTimeLimit )
				mCurBattleTime = BattleTimeLimit;

			// Example: 535.5 seconds elapsed leaves 64.5, shown as 1 min 4 sec; once less than one
			// second remains, both values truncate to 0 and the end flag is set.
			int remainMin = (int)( ( BattleTimeLimit - mCurBattleTime ) / 60f );
			int remainSec = (int)( ( BattleTimeLimit - mCurBattleTime ) % 60f );

			if( remainMin == 0 && remainSec == 0 )
				EndBattleTime();

			Game.Battle.GUIGamePanel _gp = IManager<GUIManager>.Instance.GetGUIElement<Game.Battle.GUIGamePanel>();
			_gp.UpdateBattleTimeLimit( remainMin, remainSec );
		}

		// 逻辑管理器资料更新函示
		public override void OnUpdate()
		{
			base.OnUpdate();
			UpdateBattleLimitTime();
		}
	}
}

/*
 * Hosts a battle scene. On awake it copies inspector tuning values into static fields and builds a
 * FrameToolkit from the camera and targeting components on the same object. It then creates a
 * GameMode holding a stage mode and a PVP mode. Start activates whichever mode the relation
 * manager names as next, and Update forwards each frame to that mode. OnDestroy tears the modes
 * down and restores the click sound. A static reference to the live frame is set on awake and
 * cleared on destroy, so other code can reach it through GetFrame or IsInGameFrame.
 */
using UnityEngine;
using System.Collections.Generic;
using TORROVEL;
using Share;
using Shared;
using Game.Network;
// using Game.World;  (no such namespace: one of that name would hide the Game.Table.World class in every Game.* file)
using Game.SceneUtility;
using Game.Relation;
using Game.GUI;
using Game.User;
// using Game.Quest;  (no such namespace: one of that name would hide the Game.Table.Quest class in every Game.* file)
using Game.Gacha;
// using Game.Item;  (no such namespace: one of that name would hide the Game.Table.Item class in every Game.* file)
using Game.Effect;

namespace Game.Battle
{
	public class GameFrame : SceneBase
	{
		public TORROVEL.Display	EXT_Display = null;
		private FrameToolkit	m_frameToolkit = null;
		private GameMode		m_gameMode = null;

		public float	EXT_Input_Delay = 1.0f;
		public float	EXT_Sp_Revision = 1f;
		public float	EXT_SPMax = 1000.0f;
		public float	EXT_ObjectTimeScale = 1f;

		public bool		EXT_TEST_PVP = false;
		public bool		EXT_SKILL_CUTIN_SIMPLE = false;

		public int[]	UnitIndex_DevOnly = new int[5];
		public int[]	UnitLevel_DevOnly = new int[5];
		public int		StageIndex_DevOnly = 110101;

		/// <summary>
		/// Shared copies of the inspector values above; OnAwake overwrites them, so these defaults
		/// hold only until a frame has awoken.
		/// </summary>
		public static float INPUT_DELAY = 1.0f;
		public static float SP_REVISION = 1f;
		public static float SPMax = 1000.0f;

		public GameMode GetGameMode()
		{
			return m_gameMode;
		}

		public override void OnAwake()
		{
			thisFrame = this;

			Http _http = TORROVEL.SingleMonoBehaviour<Http>.Instance;
			_http.SetSendErrActionDelegate( OnHttpErrorAction );

			// 无音事件，否则会产生爆音
			GUISound.DetachClickSound();

			INPUT_DELAY = EXT_Input_Delay;
			SP_REVISION = EXT_Sp_Revision;
			SPMax = EXT_SPMax;
			
			m_frameToolkit = new FrameToolkit();
			m_frameToolkit.GameCamera = GetComponent<GameCamera>();
			m_frameToolkit.Targetting = GetComponent<GameTargetting>();
			m_frameToolkit.GameFrame = this;

			// Resets the shared time controller to an empty list and normal speed before any mode
			// is created.
			TimeController.Instance.ClearList();
			TimeController.Instance.SetTimeScale( 1f );

			FrameToolkit.mbSkillCutinSimple = EXT_SKILL_CUTIN_SIMPLE;

			Game.Relation.Manager relationManager = IManager<Game.Relation.Manager>.Instance;
			// Every mode added below receives this stage index, toolkit and frame through AddMode,
			// so all three must be set before the AddMode calls.
			m_gameMode = new GameMode( this, m_frameToolkit, relationManager.PVEStageIndex );

			m_gameMode.AddMode( Const_GameMode.E_GameMode.STAGE, new StageMode() );
			m_gameMode.AddMode( Const_GameMode.E_GameMode.PVP, new PVPMode() );
			
			ActorShape.TimeScale = EXT_ObjectTimeScale;

			Game.Effect.Manager effectManager = IManager<Game.Effect.Manager>.Instance;
			effectManager.TimeScale = EXT_ObjectTimeScale;
		}

		private void Start()
		{
			Game.Relation.Manager relationManager = IManager<Game.Relation.Manager>.Instance;
			Const_GameMode.E_GameMode nextMode = relationManager.NextGameMode;
			// Relies on OnAwake having already built m_gameMode; unlike Update, there is no null
			// check here.
			m_gameMode.ChangeMode( nextMode );
		}

		private void Update()
		{
			if( m_gameMode == null )
				return;
			m_gameMode.UpdateMode();
		}

		public override void OnNextContents( int type, int param01, int param02 )
		{ }

		private void OnDestroy()
		{
			if( m_gameMode != null )
				m_gameMode.Remove();
			m_gameMode = null;
			
			// 恢复点击音
			GUISound.AttachClickSound();

			// 清空键值记录
			TextKeyCountCache dataCache = SingleStatic<TextKeyCountCache>.Instance;
			dataCache.Clear();

			Game.Battle.Loading _loading = IManager<LogicManager>.Instance.Get<Game.Battle.Loading>();
			if( _loading != null ) _loading.Clear();

			// Clearing the static reference makes IsInGameFrame report false once the scene is
			// gone.
			thisFrame = null;
		}

		public static string OnHttpErrorAction( string msg )
		{
			// Returns the fixed frame name whatever the message is.
			return "GameFrame";
		}

        private static GameFrame thisFrame = null;
		public static GameFrame GetFrame()
		{
			return thisFrame;
		}

		public static bool IsInGameFrame()
		{
			return thisFrame != null;
		}
	}
}

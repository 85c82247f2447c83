/*
 * Keeps one mode object per game mode type and switches between them. AddMode hands each mode the
 * shared frame, toolkit and stage index, and ChangeMode activates the matching one and deactivates
 * the rest. UpdateMode forwards the per-frame tick to the active mode only. IMode is the base each
 * mode derives from, and ModeFunction shows a scene dialogue, or calls the finishing callback at
 * once when there is none.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TORROVEL;
using Share;
using Shared;
// using Game.World;  (no such namespace: one of that name would hide the Game.Table.World class in every Game.* file)
using Game.GUI;
using Game.User;

namespace Game.Battle
{
	public class GameMode
	{
		public GameMode( GameFrame gameFrame, FrameToolkit toolkit, int stageIndex )
		{ 
			m_gameFrame = gameFrame;
			m_toolkit = toolkit;
			m_stageIndex = stageIndex;
		}

		public IMode CurrentMode{ get{ return m_currentMode; } }

		private IMode m_currentMode = null;
		private Dictionary< Const_GameMode.E_GameMode, IMode > m_modeTree = new Dictionary<Const_GameMode.E_GameMode, IMode>();
		private GameFrame m_gameFrame;
		private FrameToolkit m_toolkit;
		private int m_stageIndex = 0;

		public void Remove()
		{
			foreach( IMode mode in m_modeTree.Values )
			{
				mode.Remove();
			}
			m_modeTree.Clear();
			// After this the mode table is null, so AddMode and ChangeMode must not be called
			// again.
			m_modeTree = null;
		}

		/// <summary>
		/// Walks every registered mode, so those not chosen get OnDeactive; enumeration order
		/// decides whether the chosen mode activates before or after the others deactivate. If no
		/// mode matches, all are deactivated and the current mode stays as it was.
		/// </summary>
		public void ChangeMode( Const_GameMode.E_GameMode gameMode )
		{
			foreach( IMode mode in m_modeTree.Values )
			{
				if( gameMode == mode.GameMode )
				{
					mode.OnActive();
					m_currentMode = mode;
				}
				else
				{
					mode.OnDeactive();
				}
			}
		}

		public void UpdateMode()
		{
			if( m_currentMode != null )
				m_currentMode.OnUpdate();
		}

		private IMode Find( Const_GameMode.E_GameMode type )
		{
			IMode mode;
			if( m_modeTree.TryGetValue( type, out mode ) == false )
				return null;
			return mode;
		}

		public void AddMode( Const_GameMode.E_GameMode gameMode, IMode mode )
		{
			mode.GameMode = gameMode;
			mode.Toolkit = m_toolkit;
			mode.GameFrame = m_gameFrame;
			mode.StageIndex = m_stageIndex;
			// A second mode for the same type makes Dictionary.Add throw, after that mode's
			// properties have already been set.
			m_modeTree.Add( gameMode, mode );
		}
	}

	public abstract class IMode
	{
		protected IMode()
		{ }

		public GameFrame GameFrame{ set{ m_gameFrame = value; } get{ return m_gameFrame; } }
		public Const_GameMode.E_GameMode GameMode{ set{ m_gameMode = value; } get{ return m_gameMode; } }
		public FrameToolkit Toolkit{ set{ m_toolkit = value; } get{ return m_toolkit; } }
		public int StageIndex{ set{ m_stageIndex = value; } get{ return m_stageIndex; } }

		public abstract void OnCreate();
		public abstract void OnActive();
		public abstract void OnDeactive();
		public abstract void OnUpdate();
		public abstract void Remove();

		private GameFrame m_gameFrame;
		private Const_GameMode.E_GameMode m_gameMode;
		private FrameToolkit m_toolkit;
		private int m_stageIndex = 0;
	}

	public class ModeFunction
	{ 
		public static void ShowSceneDialogue( E_DialogueType type , System.Action endCallBack)
		{
			if( type == E_DialogueType.NONE )
			{
				endCallBack();
				return;
			}

			// 每次加载对应对话ID
			LogicWorld logicWorld = IManager<LogicManager>.Instance.Get<LogicWorld>();
			int nDialogueId = logicWorld.GetDialogueIndex( type );
			// A dialogue index of zero or less means there is no dialogue for this type, so the
			// callback runs straight away.
			if( 0 >= nDialogueId)
			{
				endCallBack();
				return;
			}
			
			Game.Battle.SceneDialogue logic = IManager<LogicManager>.Instance.Get<Game.Battle.SceneDialogue>();
			logic.Show();

			//队长昵称
			Game.User.Information userInformationManager = IManager<UserManager>.Instance.Get<Game.User.Information>();

			logic.CreateDialogue( nDialogueId, endCallBack, userInformationManager.NickName );
		}

	}
}

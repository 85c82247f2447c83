using UnityEngine;
using Shared;
using Share;
using Net;
// using Game.World;  (no such namespace: one of that name would hide the Game.Table.World class in every Game.* file)
// using Game.Item;  (no such namespace: one of that name would hide the Game.Table.Item class in every Game.* file)
using Game.Dungeon;

namespace Game.Battle
{
	/// <summary>
	/// Base for battle modes. It owns the flow state machine, both actor handlers and the shared
	/// process. Subclasses register their states only after calling OnActive, which is where the
	/// state machine is created.
	/// </summary>
	public class PVEBase : IMode
	{
		protected GameStateFSM m_GameFSM = null;										// 游戏流程状态机
		protected Handler m_friendly = null;											// 适用于PVE的角色处理器
		protected Handler m_enemy = null;												// 适用于PVE的角色处理器
		protected GameProcess m_process = new GameProcess();							// 多动作集合
		protected Share.Const_GameMode.E_GameMode mModeType;							// 模式种类

		// 探索战斗的流程
		public PVEBase() : base() {}

		// 取得游戏战斗状态机	
		public GameStateFSM GetFSM()
			{ return m_GameFSM; }
			
		// 取得游戏流程
		public GameProcess GetProcess()
			{ return m_process; }

		// 玩家角色物件	
		public Handler Friendly
			{ get{ return m_friendly; } }

		// 敌人角色物件
		public Handler Enemy
			{ get{ return m_enemy; } }

		// 模式创建管理
		public override void OnCreate() {}

		// 取得游戏模式种类
		public Share.Const_GameMode.E_GameMode GetModeType()
			{ return mModeType; }
			
		// 模式激活
		public override void OnActive()
		{ 
			// Rebuilt on every activation with GameLogicState.MAX_NUMBER slots, so every state ID
			// registered later must be below that value.
			m_GameFSM = new GameStateFSM();
			m_GameFSM.Initialize( (int)GameLogicState.MAX_NUMBER );

			m_friendly = new Handler();
			// ActorType is assigned before Awake, so Awake already sees which side this handler
			// is.
			m_friendly.ActorType = E_ActorType.FRIENDLY;
			m_friendly.Awake();

			m_enemy = new Handler();
			m_enemy.ActorType = E_ActorType.ENEMY;
			m_enemy.Awake();
		}

		// 模式移除
		public override void Remove()
		{
			// Lets Remove run before OnActive or twice without throwing.
			if( m_GameFSM != null )
				m_GameFSM.Uninitialize();
			m_GameFSM = null;

			m_enemy = null;
			m_friendly = null;
		}

		// 模式解除激活
		public override void OnDeactive()
		{ }

		// 逻辑管理器资料更新函示
		public override void OnUpdate()
		{
			// Does nothing before activation or after Remove.
			if( m_GameFSM != null )
				m_GameFSM.UpdateFSM( Time.deltaTime );
		}

		// 死亡触发事件
		public virtual void OnDeath(Actor actor) {}
		
		// 设置游戏流程中的多动作集合
		protected void OnInitializeGameProcess( FrameToolkit toolkit )
		{
			// Each set takes its own side first and the opponent second. Call this only after
			// OnActive, since both handlers are null before then.
			ActionSet friendSet = new ActionSet( m_friendly, m_enemy, new FriendProcedure( m_process ), new FriendSkillProcedure( m_process ),
												 new MotionFriendProcedure(), new MotionFriendSkillProcedure() );

			ActionSet enemySet = new ActionSet( m_enemy, m_friendly, new EnemyProcedure( m_process ), new EnemyProcedure( m_process ),
												new MotionEnemyProcedure(), new MotionEnemySkillProcedure() );

			// m_process is created once per instance, and Remove does not reset it.
			m_process.Init( toolkit, friendSet, enemySet );
		}
	}
}

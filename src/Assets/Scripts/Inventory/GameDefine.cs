/*
 * Shared gameplay constants and enums. Game holds layer name strings, attack targeting and motion,
 * camera, wave and effect kinds, and Game.Battle adds battle timing constants and actor, damage
 * and formation states.
 */
using System;
using UnityEngine;
namespace Game
{
	public static class GameLayer
	{
		public const string GUITOP = "GUITop";
		public const string PARTICLE = "Particle";
		public const string EFFECT = "Effect";
		public const string SCREEN = "Screen";
	}
	public enum E_AttackTarget
	{
		NONE,
		ONEENEMY,
		ALLFRIENDS,
		ALLENEMIES,
		RANDOMFRIEND,
		RANDOMENEMY
	}
	public enum E_AttackMotion
	{
		MELEE,
		STAND,
		RANGE,
		CROSS,
		STAMP,
		NEARRANGE,
		LASER,
		NEARLASER,
		GUARD
	}
	public enum E_CameraDirecting
	{
		HOLD,
		RESTORE,
		ZOOMMINE,
		ZOOMTARGET
	}
	public enum E_WaveType
	{
		STAGE,
		ARENA
	}
	public enum E_MotionTarget
	{
		ENEMY,
		CENTER
	}
	public enum E_EffectPivotType
	{
		TOP,
		CENTER,
		BOTTOM
	}
	public enum E_EffectPlayType
	{
		SINGLE,
		MULTI
	}
	public enum E_BuffType
	{
		BUFF,
		DEBUFF
	}
}
namespace Game.Battle
{
	public enum Arrow
	{
		Top,
		Left,
		Right,
		Bottom
	}
	public static class ConstOption
	{
		public const float WIN_DELAY = 2f;
		public const float CRITICAL_TIMELENGTH = 0.5f;
		public const float CRITICAL_TIMESCALE = 0.3f;
		public const float ENTRY_LENGTH = 1000f;
	}
	public enum E_ActorAttackState
	{
		ATTACK_START,
		ATTACK_MOTION,
		ATTACK_END,
		ATTACK_NONE
	}
	public enum E_ActorEnemyType
	{
		NORMAL,
		BOSS
	}
	public enum E_ActorState
	{
		LIVE,
		DEATH,
		UNUSUAL_CONDITION
	}
	public enum E_ActorType
	{
		FRIENDLY,
		ENEMY,
		NONE,
		/// <summary>
		/// MAX is 2, the same value as NONE, so it can bound a loop over FRIENDLY (0) and ENEMY
		/// (1).
		/// </summary>
		MAX = 2
	}
	public enum E_ActorSize
	{
		SMALL,
		NORMAL,
		LARGE,
		BOSS
	}
	public enum E_DamageType
	{
		NORMAL,
		PLUS,
		MINUS,
		DOT,
		CRITICAL,
		HEAL,
		SP,
		GUARD,
		/// <summary>
		/// MAX is 8, the number of damage kinds before it.
		/// </summary>
		MAX
	}
	public enum E_Direction
	{
		LEFT,
		RIGHT
	}
	public enum E_GameState
	{
		Win,
		Lose,
		NextWave,
		Progress
	}
	public enum E_FormationPosition
	{
		/// <summary>
		/// FRONT starts at 1 and BACK is 2, so a default value of 0 names no position.
		/// </summary>
		FRONT = 1,
		BACK
	}
}

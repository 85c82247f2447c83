/*
 * Holds string constants for animation clip names and integer codes for attack action kinds.
 * AniName pairs each of its 15 base clip names with a variant prefixed "r-", and adds the two
 * one-letter skin side markers L and R. The string value is what gets matched, not the field name:
 * DEFENSE holds "defence" and DEATH holds "die".
 */
namespace Game
{
	public class AniName
	{
		public const string SKIN_LEFT 		= "L";
		public const string SKIN_RIGHT 		= "R";
		public const string ATTACK 			= "attack";
		public const string CROSS 			= "cross";
		public const string DAMAGE 			= "damage";
		public const string DEFENSE 		= "defence";
		public const string DEATH 			= "die";
		public const string IDLE 			= "idle";
		public const string WIN 			= "win";
		public const string JUMP_START  	= "jump-start";
		public const string JUMP_ING  		= "jump-ing";
		public const string JUMP_END  		= "jump-end";
		public const string SKILL01 		= "skill01";
		public const string SKILL02 		= "skill02";
		public const string SKILLREADY01 	= "skillready01";
		public const string SKILLREADY02 	= "skillready02";
		public const string STAMP 			= "stamp";

		public const string R_ATTACK 		= "r-attack";
		public const string R_CROSS 		= "r-cross";
		public const string R_DAMAGE 		= "r-damage";
		public const string R_DEFENSE 		= "r-defence";
		public const string R_DEATH 		= "r-die";
		public const string R_IDLE 			= "r-idle";
		public const string R_WIN 			= "r-win";
		public const string R_JUMP_START  	= "r-jump-start";
		public const string R_JUMP_ING  	= "r-jump-ing";
		public const string R_JUMP_END  	= "r-jump-end";
		public const string R_SKILL01 		= "r-skill01";
		public const string R_SKILL02 		= "r-skill02";
		public const string R_SKILLREADY01 	= "r-skillready01";
		public const string R_SKILLREADY02 	= "r-skillready02";
		public const string R_STAMP 		= "r-stamp";
	}

	public struct E_AttackAction
	{
		/// <summary>
		/// These are mutable static ints, not const, so they can be reassigned at run time and
		/// cannot be used as switch case labels.
		/// </summary>
		public static int ATTACK = 0;
		public static int SKILL_ATTACK = 1;
		public static int SKILL_BUFF = 2;
		public static int SKILL_HEAL = 3; // 회복기
	}
}

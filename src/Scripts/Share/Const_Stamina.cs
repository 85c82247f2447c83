/*
 * Stamina kinds counted from 1 after NONE, with MAX following the last kind.
 */
namespace Share
{
	public class Const_Stamina
	{
		public Const_Stamina()
		{
			
		}

		public enum E_StaminaType
		{
			NONE = 0,
			STAGE_STAMINA = 1,
			PVP_STAMINA,
			RAID_STAMINA,
			TRIAL_STAMINA,
			INFINITYTOWER_STAMINA,
			MAX
		}
	}
}

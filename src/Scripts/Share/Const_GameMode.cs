/*
 * Game mode numbers: stage, PVE and PVP, with MAX last.
 */
namespace Share
{
	public class Const_GameMode
	{
		public Const_GameMode()
		{
			
		}

		public enum E_GameMode
		{
			STAGE = 0,
			PVE,
			PVP,
			MAX
		}
	}
}

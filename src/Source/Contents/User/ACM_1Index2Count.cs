/*
 * Holds no state; its only member is an empty parameterless constructor.
 */
using Game;
using Game.UI;


namespace Game.User
{
	public class ACM_1Index2Count
	{
		public ACM_1Index2Count ()
		{
			
        }
	}
}

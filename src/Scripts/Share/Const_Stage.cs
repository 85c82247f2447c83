/*
 * Numbers the reward kinds a stage can give, with NONE as zero.
 */
namespace Share
{
	public class Const_Stage
	{
		public Const_Stage()
		{
			
		}

		public enum StageReward_Type
		{
			NONE = 0,
			DRADEREX = 1,
			ITEM = 2,
			GOLD = 3,
			ARTIFACT = 4,
			INFINITY_POINT = 5,
		}
	}
}

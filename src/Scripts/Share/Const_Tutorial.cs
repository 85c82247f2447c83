/*
 * Tutorial steps in order; GameUtil treats any step below TUTORIAL_END as still in the tutorial.
 */
namespace Share
{
	public class Const_Tutorial
	{
		public Const_Tutorial()
		{
			
		}

		// 진행 순서대로
		public enum TUTORIAL_STEP
		{
			TUTORIAL_START = 0,
			TUTORIAL_TUTORIAL_SCENE,
			TUTORIAL_FIRST_DRADEREX,
			TUTORIAL_DRADEREX_SET_TEAM,
			TUTORIAL_DRADEREX_UPGRADE,
			TUTORIAL_DRADEREX_EVOLUTION,
			TUTORIAL_SHOP_GACHA,
			TUTORIAL_END,
		}
	}
}

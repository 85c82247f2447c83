namespace Share
{
	public class Const_Inventory
	{
		public Const_Inventory()
		{
			
		}

		public enum E_Type
		{
			DRADEREX = 0,
			ITEM = 1,
			EGG = 2
		}

		public static int DRADEREX_MAXIMUM_SELL_COUNT = 10; //동시에 판매가능한 최대 디지몬 수
	}
}

/*
 * Every kind has an explicit number, from NONE at 0 through 10, so reordering the list keeps each
 * value.
 */
namespace Share
{
	/// <summary>
	/// 아이템/보상 종류
	/// </summary>
	public enum E_Type
	{
		NONE = 0,
		DRADEREX = 1,
		EGG = 2,
		ITEM = 3,
		MATERIAL = 4,
		PLUGIN = 5,
		MONEY = 6,
		CARAT = 7,
		STAGESTAMINA = 8,
		EGGROOM_TIME = 9,
		EGGROOM_OVERPERCENT = 10,
	}
}

/*
 * Three load modes; Binary has value zero, so it is the default.
 */
namespace Game.Table
{
	public enum E_LoadType
	{
		Binary,
		StaticText,
		StaticBinary
	}
}

/*
 * Two horizontal directions; Left is zero and the default value.
 */
namespace Game.SceneUtility
{
	public enum E_SkinDirection
	{
		Left,
		Right
	}
}

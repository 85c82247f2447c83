/*
 * Lists scenes; None is the zero and therefore default value.
 */
namespace Game
{
	public enum E_Scene
	{
		None,
		Logo,
		Intro,
		Login,
		Patch,
		Lobby,
		Game,
		Puzzle,
		Story,
		Title,
		Tutorial
	}
}

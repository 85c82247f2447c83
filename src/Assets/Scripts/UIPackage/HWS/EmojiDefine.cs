/*
 * Enums for map and story objects and for the lobby account screen.
 */
namespace Game.Data
{
	public enum E_MapObjectType
	{
		Texture,
		Animation
	}
	
	public enum E_StoryObjectType
	{
		None,
		Texture,
		Text,
		Sound,
		Animation
	}
	public enum E_StoryPropertyType
	{
		None = 0,
		/// <summary>
		/// Each story kind owns a block of a hundred: sound at 100, text at 200, texture at 300 and
		/// animation at 400, so StopSound is 101.
		/// </summary>
		Sound = 100,
		StopSound,
		Text = 200,
		ScrollText,
		Texture = 300,
		FadeTexture,
		SlideTexture,
		Animation = 400
	}
	
}
namespace Game.Lobby
{
	public enum AccountState
	{
		LoginTitle,
		ChangeAccount
	}
	
}

/*
 * Sets a reward icon either by generating a sprite from the path or, when bGenerate is false, by
 * creating an icon sprite from it.
 */
using UnityEngine;
using Game.SceneUtility;

namespace Game.Lobby
{
	public class GUIRewardItem : MonoBehaviour 
	{
		public UI2DSprite EXT_ItemIcon;

		public void SetItemInfo(string path, bool bGenerate)
		{
			if(bGenerate)
			{
				EXT_ItemIcon.sprite2D = SpriteResource.Generate(path);
			}
			else
			{
				EXT_ItemIcon.sprite2D = IconResource.CreateIconSprite(path);
			}
		}
	}
}

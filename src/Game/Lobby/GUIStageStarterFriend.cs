/*
 * Holds only inspector references for a friend entry's face, selection sprite and button, level,
 * name, last play time and disable sprite. It has no behaviour.
 */
using UnityEngine;

namespace Game.Lobby
{
public class GUIStageStarterFriend : MonoBehaviour
{
	public UI2DSprite EXT_FaceSprite;
	public UISprite EXT_SelectSprite;
	public UIButton EXT_SelectButton;
	public UILabel EXT_LevelText;
	public UILabel EXT_NameText;
	public UILabel EXT_LastPlayTime;
	public UISprite EXT_Disable;
}
}

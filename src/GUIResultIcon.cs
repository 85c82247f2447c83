/*
 * Fills one result slot: SetIcon sets the sprite, shows exactly one of the two frames, and writes
 * the gold label.
 */
using UnityEngine;

public class GUIResultIcon : MonoBehaviour
{
	public UI2DSprite		EXT_Icon;
	public GameObject		EXT_DraderexFrame;
	public GameObject		EXT_ItemFrame;
	public UILabel			EXT_Text;

	public void SetActive(bool IsActive)
	{
		gameObject.SetActive(IsActive);
	}

	public void SetIcon(Sprite icon, bool IsDraderex, int getGold)
	{
		EXT_Icon.sprite2D = icon;

		EXT_DraderexFrame.SetActive(IsDraderex);
		EXT_ItemFrame.SetActive(!IsDraderex);

		// Zero gold blanks the label, while 50 shows "+50".
		if(getGold == 0)
		{
			EXT_Text.text = string.Empty;
		}
		else
		{
			EXT_Text.text = string.Format("+{0}", getGold);
		}
	}
}

/*
 * Holds inspector references for one spell row: previous and next level labels and buttons, plus a
 * spell type and sprite name that default to NONE and empty.
 */
using UnityEngine;

namespace Game.Lobby
{
public class GUISpellItemL : MonoBehaviour
{
	public UILabel EXT_PrevLevel;
	public UIButton EXT_PrevButton;
	public UILabel EXT_NextLevel;
	public UIButton EXT_NextButton;
	public E_SpellType EXT_SpellType   = E_SpellType.NONE;
	public string EXT_SpellSpriteName  = string.Empty;
	}
}

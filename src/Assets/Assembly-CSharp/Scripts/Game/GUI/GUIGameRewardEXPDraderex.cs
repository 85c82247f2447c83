/*
 * Holds inspector-assigned widgets for one unit's reward-EXP panel: property and type sprite
 * lists, icon, level and name labels, grade stars and EXP progress, plus a level-up flag.
 */
using Game.GUI;
using UnityEngine;

namespace Game.Battle
{
	public class GUIGameRewardEXPDraderex : MonoBehaviour
	{
		public Sprite[] EXT_UnitPropertyList;

		public Sprite[] EXT_UnitTypeList;

		public UI2DSprite EXT_Property_Icon;

		public UI2DSprite EXT_UnitType;

		public UI2DSprite EXT_Face_Icon;

		public UILabel EXT_Strengthen_Level;

		public UILabel EXT_Unit_Level;

		public UILabel EXT_Unit_Name;

		public UISprite[] EXT_Now_Grade_Start;

		public ProgressHexagon EXT_EXPProgress;

		public bool EXT_IsLevelUp;
	}

}

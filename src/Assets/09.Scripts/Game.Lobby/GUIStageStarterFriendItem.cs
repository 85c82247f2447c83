using UnityEngine;

namespace Game.Lobby
{
	public class GUIStageStarterFriendItem : MonoBehaviour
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
		public UISprite EXT_SelectBackGround;

		public UILabel EXT_LastPlayTime;
		public GameObject EXT_DisableObject;

		public void SetGrade(E_DraderexGrade unitGrade)
		{
			for(int i = 0; i < EXT_Now_Grade_Start.Length; ++i)
			{
				EXT_Now_Grade_Start[i].gameObject.SetActive(false);
			}

			int grade = unitGrade.ToInt();
			for(int i = 0; i < grade; ++i)
			{
				EXT_Now_Grade_Start[i].gameObject.SetActive(true);
			}
		}

		public void SetStrengthenLevel(int strengthenLevel)
		{
			EXT_Strengthen_Level.text = strengthenLevel.ToString();
		}

		public void SetPropery(E_UnitProperty unitProperty)
		{
			EXT_Property_Icon.sprite2D = EXT_UnitPropertyList[(int)unitProperty];
		}

		public void SetUnitType(E_UnitType unitType)
		{

		}
	}
}

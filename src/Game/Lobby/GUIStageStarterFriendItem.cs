/*
 * Fills one friend row from FriendData. When the row is tapped, OnSelect passes the stored
 * FriendID to LogicStageStarter as the helper choice. Grade stars, strengthen level and the
 * property icon are each set through their own setter.
 */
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

		public int FriendID { get; private set; }

		// 친구의 대표 드라더렉스로 한 줄을 채운다
		public void SetFriend(Game.User.FriendData friend)
		{
			// FriendID is kept so that OnSelect can report this row later. The row starts enabled
			// and unselected.
			FriendID = friend.FriendID;
			EXT_Unit_Name.text = friend.NickName;
			EXT_Unit_Level.text = string.Format(Game.GameText.GetText(708), friend.DraderexLevel);
			// The time is shown as year-month-day and 24-hour hours:minutes.
			EXT_LastPlayTime.text = friend.Time.ToString("yyyy-MM-dd HH:mm");
			EXT_Face_Icon.sprite2D = Game.SceneUtility.IconResource.CreateIconSprite(Share.E_Type.DRADEREX, friend.DraderexIndex);
			EXT_DisableObject.SetActive(false);
			EXT_SelectBackGround.gameObject.SetActive(false);
		}

		// 탭하면 이 친구를 도우미로 고른다
		public void OnSelect()
		{
			IManager<LogicManager>.Instance.Get2<LogicStageStarter>().SelectHelper(FriendID);
		}

		public void SetGrade(E_DraderexGrade unitGrade)
		{
			// Hides every star, then shows the first grade stars. For example, grade 3 shows stars
			// 0 to 2. The grade must not exceed the array length.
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
			// The enum value indexes EXT_UnitPropertyList directly, so the list must follow the
			// enum's order.
			EXT_Property_Icon.sprite2D = EXT_UnitPropertyList[(int)unitProperty];
		}

		public void SetUnitType(E_UnitType unitType)
		{

		}
	}
}

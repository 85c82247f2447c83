/*
 * Fills one friend row from a FriendData record. It copies the record into the public properties,
 * then takes the face icon and draderex name from the Unit table, or a guest icon and fixed text
 * when DraderexIndex is 0. TimeSet then writes an elapsed-time label whose format depends on the
 * lobby tab. On tabs other than the connect tab, TimeSet also dims the give button when the
 * friend's Present flag is set.
 */
using UnityEngine;
using Share;
using Game;
using Game.Table;
using Game.Lobby;

namespace Game.GUI
{
	public class GUIFriendInfo : MonoBehaviour
	{
		public string Nickname { get; set; }
		public int FriendID { get; set; }
		public int DraderexIndex { get; set; }
		public int DraderexLevel { get; set; }
		public int DBIndex { get; set; }
		public bool Present { get; set; }

		public UI2DSprite EXT_UserIcon;
		public UILabel EXT_UserRank;
		public UILabel EXT_UserName;
		public UILabel EXT_DraderexName;
		public UILabel EXT_Date;
		public UILabel EXT_DraderexLevel;
		public UISprite EXT_GiveBG;
		public UILabel EXT_GiveLabel;

		public GameObject EXT_InviteBtn;
		public GameObject EXT_InviteCancelBtn;
		public GameObject EXT_OkBtn;
		public GameObject EXT_NoBtn;

		public void Show()
		{
			if (gameObject.activeSelf == true)
			{
				return;
			}
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			if (gameObject.activeSelf == false)
			{
				return;
			}
			gameObject.SetActive(false);
		}

		public void SetFriendInfo(E_Main_Tab tab, User.FriendData data)
		{
			FriendID = data.FriendID;
			Nickname = data.NickName;
			DraderexIndex = data.DraderexIndex;
			DraderexLevel = data.DraderexLevel;
			DBIndex = data.DBIndex;
			Present = data.Present;

			// In the guest case the level label is always "0", whatever data.DraderexLevel holds.
			if (DraderexIndex == 0)
			{
				EXT_UserIcon.sprite2D = Game.SceneUtility.IconResource.CreateIconSprite("Data/GUI/Icon/Face/guest_bar.png");
				EXT_UserRank.text = data.FriendLevel.ToString();
				EXT_UserName.text = data.NickName.ToString();
				EXT_DraderexLevel.text = "0";
				EXT_DraderexName.text = GameText.GetText(30000040);
				TimeSet(tab, data.Time);
			}
			else
			{
				Table.Unit draderex = Table.Manager.Get<Table.Unit>(DraderexIndex);
				// With no Unit row, the method returns after the properties are set and leaves the
				// icon, labels and date from any earlier fill unchanged.
				if (draderex == null)
				{
					return;
				}
				string iconPath = draderex.FaceName;
				EXT_UserIcon.sprite2D = SceneUtility.IconResource.CreateIconSprite(iconPath);
				EXT_DraderexName.text = GameText.GetText(draderex.NameStringIndex);
				EXT_UserRank.text = data.FriendLevel.ToString();
				EXT_UserName.text = data.NickName.ToString();
				EXT_DraderexLevel.text = data.DraderexLevel.ToString();
				TimeSet(tab, data.Time);
			}
		}

		public void TimeSet(E_Main_Tab tab, System.DateTime time)
		{
			// The span runs from the given time to the local current time, so a time in the future
			// gives a negative span.
			System.TimeSpan timeSpan = System.DateTime.Now.Subtract(time);

			if (tab == E_Main_Tab.MAINTAB_CONNECT)
			{
				// Whole days are truncated, so 36 hours shows as 1.
				int totalDays = (int)timeSpan.TotalDays;
				EXT_Date.text = totalDays.ToString() + GameText.GetText(30000041);
			}
			else
			{
				string showDate = string.Empty;
				
				// The largest unit whose total exceeds 1 is used. 30 hours gives days with 1, and
				// 5 hours gives hours with 5. Exactly 1 hour fails the hours test (1 < 1) and
				// shows 60 minutes. A span of one minute or less leaves the label empty.
				if (1d < timeSpan.TotalDays)
				{
					int totalDays = (int)timeSpan.TotalDays;
					showDate = string.Format(GameText.GetText(70466), totalDays.ToString());
				}
				else if (1d < timeSpan.TotalHours)
				{
					int totalHours = (int)timeSpan.TotalHours;
					showDate = string.Format(GameText.GetText(70467), totalHours.ToString());
				}
				else if (1d < timeSpan.TotalMinutes)
				{
					int totalMinutes = (int)timeSpan.TotalMinutes;
					showDate = string.Format(GameText.GetText(70471), totalMinutes.ToString());
				}

				EXT_Date.text = showDate;

				// The give button is dimmed to 0.4 while Present is set; otherwise it is at full
				// alpha.
				if (Present == true)
				{
					EXT_GiveBG.alpha = 0.4f;
					EXT_GiveLabel.alpha = 0.4f;
				}
				else
				{
					EXT_GiveBG.alpha = 1f;
					EXT_GiveLabel.alpha = 1f;
				}
			}
		}
	}
}

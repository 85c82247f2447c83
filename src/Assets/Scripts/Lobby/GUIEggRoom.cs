/*
 * Passive view for the egg room screen: lobby logic drives its register, update, hatch, fast-hatch
 * and booster buttons, room tab highlights and locks, egg icon, remaining-time text and upgrade
 * gauge through one-line setters. OnBegin tags each room tab's parent object with an IntIndex
 * holding the tab's position, so tab click handlers can tell tabs apart.
 */
namespace Game.Lobby
{
	using Common;
	using System;

	using UnityEngine;
	using Game.User;
	using Game.Message;
	using Game.SceneUtility;
	using Game.Table;
	using Game.GUI;

	using Share;

	public class GUIEggRoom : GameGUIIElement
	{
		public GameObject EXT_RegistButton;
		public GameObject EXT_DisableRegistButton;
		public GameObject EXT_UpdateButton;
		public GameObject EXT_HatchButton;
		public GameObject EXT_FastHatchButton;
		public GameObject EXT_BoosterSelectHide;
		public UI2DSprite EXT_EggIcon;
		public UILabel EXT_HatchTimeText;
		public GameObject[] EXT_RoomTabActive;
		public GameObject[] EXT_Lock;
		public GameObject[] EXT_UpgardeGage;
		public UILabel EXT_UpgradeCount;
		public string EXT_Disable = string.Empty;
		public override void Show()
		{
			gameObject.SetActive(true);
		}
		public override void Hide()
		{
			gameObject.SetActive(false);
		}

		public override void OnBegin()
		{
			// 부스터 슬롯 초기화
			InitBoosterSlot();
			InitTab();
		}

		public override void OnUpdate()
		{
		}

		public override void OnEnd()
		{
		}

		public void SetActiveUpdateButton(bool isActive)
		{
			EXT_UpdateButton.SetActive(isActive);
		}

		public void SetActiveHatchButton(bool isActive)
		{
			EXT_HatchButton.SetActive(isActive);
		}

		public void SetActiveRegistButton(bool isActive)
		{
			EXT_RegistButton.SetActive(isActive);
		}

		public void SetActiveDisableRegistButton(bool isActive)
		{
			EXT_DisableRegistButton.SetActive(isActive);
		}

		public void SetActiveFastHatchButton(bool isActive)
		{
			EXT_FastHatchButton.SetActive(isActive);
		}

		public void SetActiveRoomLock(int tabIndex, bool isActive)
		{
			// tabIndex must be within EXT_Lock.
			EXT_Lock[tabIndex].SetActive(isActive);
		}

		public void SetActiveBoosterSelectHideButton(bool isActive)
		{
			EXT_BoosterSelectHide.SetActive(isActive);
		}

		public void SelectRoomTab(int roomIndex)
		{
			// Only the tab at roomIndex is highlighted; an index outside the array, such as -1,
			// leaves every tab unhighlighted.
			for (int i = 0; i < EXT_RoomTabActive.Length; ++i)
			{
				if (roomIndex == i)
				{
					EXT_RoomTabActive[i].SetActive(true);
				}
				else
				{
					EXT_RoomTabActive[i].SetActive(false);
				}
			}
		}

		public void ClearRemainTime()
		{

		}

		public void SettingEggIcon(int index)
		{
			// The sprite is built from the egg table index for the EGG icon type.
			EXT_EggIcon.sprite2D = IconResource.CreateIconSprite(E_Type.EGG, index);
		}

		public void ClearEggIcon()
		{
			EXT_EggIcon.sprite2D = null;
		}

		public void SetRemainTime(string timeText)
		{
			EXT_HatchTimeText.text = timeText;
		}

		public void SetUpgradeCount(int upgrade) 
		{
			EXT_UpgradeCount.text = upgrade.ToString();

			// Lights the first upgrade segments: 3 lights segments 0 to 2. The loop is fixed at
			// 10, so EXT_UpgardeGage needs at least 10 entries, and any value of 10 or more lights
			// them all.
			for (int i = 0; i < 10; ++i)
			{
				EXT_UpgardeGage[i].SetActive(upgrade > i ? true : false);
			}
		}

		private void InitBoosterSlot()
		{	
		}

		private void InitTab()
		{
			for (int i = 0; i < EXT_RoomTabActive.Length; ++i)
			{
				// Index i matches the order used by SelectRoomTab and SetActiveRoomLock.
				IntIndex index = EXT_RoomTabActive[i].transform.parent.gameObject.AddComponent<IntIndex>();
				index.Index = i;
			}
		}
	}
}

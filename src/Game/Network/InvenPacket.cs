/*
 * Applies the server's inventory responses to two objects: user data in Game.User.Inventory and
 * Information, and the lobby view in Game.Lobby.Inventory from LogicManager. The slot-expansion
 * handlers store the new carat balance and total slot count and refresh their own view. When the
 * limit is reached they format GameText entry 9000007 with a value from the IntegerValue table.
 * The sell handlers remove the sold items, set the money balance and redraw the inventory. The
 * lock handlers set LockState on the affected item. GetItems parses each received item into the
 * user inventory.
 */
using System;
using Share;
using Share.Packet;
using StoC = Share.Packet.StoC;
using Game.User;
using Game.Lobby;
using Game.Table;
using Game.GUI;
using UnityEngine;
using Manager = Game.Table.Manager;

namespace Game.Network
{
	public class InvenPacket : IHttpReceive
	{
		public InvenPacket() : base()
		{
		}

		public override void OnRegist(Http manager)
		{
			manager.AddReceive<StoC.InvenGetItems>("/Inven/GetItems", new Action<StoC.InvenGetItems>(this.GetItems));
			manager.AddReceive<StoC.InvenDraderexSell>("/Inven/DraderexSell", new Action<StoC.InvenDraderexSell>(this.SellDraderex));
			manager.AddReceive<StoC.InvenMaterialSell>("/Inven/MaterialSell", new Action<StoC.InvenMaterialSell>(this.SellMaterial));
			manager.AddReceive<StoC.InvenEggSell>("/Inven/EggSell", new Action<StoC.InvenEggSell>(this.SellEgg));
			manager.AddReceive<StoC.InvenAddDraderexSlot>("/Inven/AddDraderexSlot", new Action<StoC.InvenAddDraderexSlot>(this.InvenAddDraderexSlot));
			manager.AddReceive<StoC.InvenDraderexLock>("/Inven/DraderexLock", new Action<StoC.InvenDraderexLock>(this.InvenDraderexLock));
			manager.AddReceive<StoC.InvenEggLock>("/Inven/EggLock", new Action<StoC.InvenEggLock>(this.InvenEggLock));
			manager.AddReceive<StoC.InvenAddItemSlot>("/Inven/AddItemSlot", new Action<StoC.InvenAddItemSlot>(this.InvenAddItemSlot));
			manager.AddReceive<StoC.InvenAddArtifactSlot>("/Inven/AddArtifactSlot", new Action<StoC.InvenAddArtifactSlot>(this.InvenAddArtifactSlot));
		}

		public void InvenAddArtifactSlot(StoC.InvenAddArtifactSlot addSlot)
		{
			if (addSlot.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				// At the expansion limit the message is built by string.Format from GameText
				// 9000007 and the IntegerValue row with key 52; the other slot handlers use keys
				// 48 and 44.
				if (addSlot.ErrorCode == Share.E_ErrorCode.E_Inven_NoMoreExpandDraderexSlot)
				{
					IntegerValue integerValue = Manager.Get<IntegerValue>(new int[]
					{
						52
					});
					string text = string.Format(GameText.GetText(9000007), integerValue.Value);
					MessageBox.ShowOK(text, null, null);
				}
				else
				{
					RecvErrorProcess.ErrorDialog(addSlot.ErrorCode);
				}
				return;
			}
			else
			{
				Information userInfo = UserManager.Instance.GetInformation();
				// The server's carat balance and total slot count replace the local values
				// outright; they are not incremented.
				userInfo.SetUserInfo(addSlot.Carat, E_InformationType.Carat);
				Game.User.Inventory userInven = UserManager.Instance.Get<Game.User.Inventory>();
				userInven.ArtifactSlotCount = addSlot.TotalSlotCount;
				GUIArtifact gUIElement = GUIManager.Instance.GetGUIElement<GUIArtifact>();
				gUIElement.RefreshShow();
				return;
			}
		}

		public void InvenAddItemSlot(StoC.InvenAddItemSlot addSlot)
		{
			if (addSlot.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				// Same limit message as the artifact handler, filled from IntegerValue row 48.
				if (addSlot.ErrorCode == Share.E_ErrorCode.E_Inven_NoMoreExpandDraderexSlot)
				{
					IntegerValue integerValue = Manager.Get<IntegerValue>(new int[]
					{
						48
					});
					string text = string.Format(GameText.GetText(9000007), integerValue.Value);
					MessageBox.ShowOK(text, null, null);
				}
				else
				{
					RecvErrorProcess.ErrorDialog(addSlot.ErrorCode);
				}
				return;
			}
			Information userInfo = UserManager.Instance.GetInformation();
			userInfo.SetUserInfo(addSlot.Carat, E_InformationType.Carat);
			Game.User.Inventory userInven = UserManager.Instance.Get<Game.User.Inventory>();
			userInven.ItemSlotCount = addSlot.TotalSlotCount;
			Game.User.Inventory userInven2 = UserManager.Instance.Get<Game.User.Inventory>();
			// After the new item slot count is stored, the favor list is rebuilt for the currently
			// selected draderex; the as cast yields null if that item is not a DraderexItem.
			DraderexItem draderexItem = userInven2.GetItem(E_Type.DRADEREX, userInven2.GetCurrentDraderexID()) as DraderexItem;
			LogicFavor logicFavor = LogicManager.Instance.Get2<LogicFavor>();
			logicFavor.RefreshList(draderexItem);
		}

		public void GetItems(StoC.InvenGetItems packet)
		{
			if (packet.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			UserManager instance = UserManager.Instance;
			Game.User.Inventory userInven = UserManager.Instance.Get<Game.User.Inventory>();
			// Each packet item is converted by UserParse.Paser and added; an empty ListItem leaves
			// the inventory unchanged.
			foreach (Share.Packet.Item packet2 in packet.ListItem)
			{
				userInven.AddItem(UserParse.Paser(packet2));
			}
		}

		public void SellDraderex(StoC.InvenDraderexSell sell)
		{
			if (sell.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(sell.ErrorCode);
				return;
			}
			Game.Lobby.Inventory inventory = LogicManager.Instance.Get<Game.Lobby.Inventory>();
			for (var i = 0; i < sell.DraderexID.Count; i++)
			{
				// Every ID in the response is removed from the lobby inventory under DRADEREX
				// before the view is refreshed.
				inventory.RemoveItem(Share.E_Type.DRADEREX, sell.DraderexID[i]);
			}
			Information information = UserManager.Instance.GetInformation();
			information.SetUserInfo(sell.Money, E_InformationType.Money);
			TeamSetting teamSetting = LogicManager.Instance.Get<TeamSetting>();
			eTeamUseType curTeamUseType = teamSetting.GetCurTeamUseType();
			// The inventory is shown and then refreshed in one of two ways: in the DIGISELL
			// procedure by the selected-sell update, otherwise by the current team use type. The
			// team setting view is shown last.
			inventory.Show();
			if (inventory.GetProcedureType() == E_ContentsType.DIGISELL)
			{
				inventory.InventoryUpdate_SelectedSell(Share.Const_Inventory.E_Type.DRADEREX);
			}
			else
			{
				inventory.InventoryUpdate(curTeamUseType, Share.Const_Inventory.E_Type.DRADEREX);
			}
			teamSetting.Show();
		}

		public void SellMaterial(StoC.InvenMaterialSell sell)
		{
			if (sell.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(sell.ErrorCode);
				return;
			}
			Information information = UserManager.Instance.GetInformation();
			information.SetUserInfo(sell.Money, E_InformationType.Money);
			Game.Lobby.Inventory inventory = LogicManager.Instance.Get<Game.Lobby.Inventory>();
			// MaterialType is cast to Share.E_Type so the item is removed under the type the
			// server reported.
			inventory.RemoveItem((Share.E_Type)sell.MaterialType, sell.MaterialID);
			TeamSetting teamSetting = LogicManager.Instance.Get<TeamSetting>();
			eTeamUseType curTeamUseType = teamSetting.GetCurTeamUseType();
			// Only the ITEM tab is refreshed, using the team use type currently active in
			// TeamSetting.
			inventory.InventoryUpdate(curTeamUseType, Share.Const_Inventory.E_Type.ITEM);
		}

		public void SellEgg(StoC.InvenEggSell sell)
		{
			if (sell.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(sell.ErrorCode);
				return;
			}
		}

		public void InvenAddDraderexSlot(StoC.InvenAddDraderexSlot addSlot)
		{
			if (addSlot.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				// Limit message for draderex slots, filled from IntegerValue row 44.
				if (addSlot.ErrorCode == Share.E_ErrorCode.E_Inven_NoMoreExpandDraderexSlot)
				{
					IntegerValue integerValue = Manager.Get<IntegerValue>(new int[]
					{
						44
					});
					string text = string.Format(GameText.GetText(9000007), integerValue.Value);
					MessageBox.ShowOK(text, null, null);
				}
				else
				{
					RecvErrorProcess.ErrorDialog(addSlot.ErrorCode);
				}
				return;
			}
			Information userInfo = UserManager.Instance.GetInformation();
			userInfo.SetUserInfo(addSlot.Carat, E_InformationType.Carat);
			Game.User.Inventory userInven = UserManager.Instance.GetInventory();
			// The slot count is set before InventoryUpdate, so the refreshed view uses the new
			// capacity.
			userInven.UserSlotCount = addSlot.TotalSlotCount;
			Game.Lobby.Inventory inventory = LogicManager.Instance.Get<Game.Lobby.Inventory>();
			inventory.InventoryUpdate();
		}

		public void InvenDraderexLock(StoC.InvenDraderexLock draderexLock)
		{
			if (draderexLock.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(draderexLock.ErrorCode);
				return;
			}
			Game.Lobby.Inventory inventory = LogicManager.Instance.Get<Game.Lobby.Inventory>();
			// If no lobby inventory is available, the lock change is not applied.
			if (inventory == null)
			{
				return;
			}
			// DraderexID is cast to long for the GetItem lookup; a missing item is logged and
			// nothing is changed.
			IItem item = inventory.GetItem(Share.E_Type.DRADEREX, (long)draderexLock.DraderexID);
			if (item == null)
			{
				Debug.LogError("InvenDraderexLock  inventory.GetItem is NULL");
				return;
			}
			inventory.SettingProcedure();
			// IsLock true maps to LOCKED and false to NONE; eggs use the same E_DraderexState
			// values.
			Share.E_DraderexState lockState = (!draderexLock.IsLock) ? Share.E_DraderexState.NONE : Share.E_DraderexState.LOCKED;
			item.LockState = lockState;
		}

		public void InvenEggLock(StoC.InvenEggLock eggLock)
		{
			if (eggLock.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(eggLock.ErrorCode);
				return;
			}
			Game.Lobby.Inventory inventory = LogicManager.Instance.Get<Game.Lobby.Inventory>();
			// Here SettingProcedure runs before the item lookup, so it is called even when the egg
			// is not found.
			inventory.SettingProcedure();
			IItem item = inventory.GetItem(Share.E_Type.EGG, eggLock.EggID);
			if (item == null)
			{
				Debug.LogError("InvenEggLock  inventory.GetItem is NULL");
				return;
			}
			Share.E_DraderexState lockState = (!eggLock.IsLock) ? Share.E_DraderexState.NONE : Share.E_DraderexState.LOCKED;
			item.LockState = lockState;
		}
	}
}

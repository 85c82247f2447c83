/*
 * Popup for choosing the inventory sort order and the Draderex sort type. Show copies the static
 * Inventory settings into local fields and highlights the matching buttons. Button clicks change
 * only those local copies. The confirm handler writes any changes back to Inventory, saves them
 * through SaveData, and refreshes the inventory and the current team. Sort attribute and direction
 * share one button index, encoded as attribute * 2 + direction.
 */
using Game;
using Game.GUI;
using Game.User;
using TORROVEL;
using UnityEngine;

namespace Game.Lobby
{
	public class GUISortPopUp : GameGUIIElement
	{
		public GameObject[] EXT_FocusSortBtns;
		public GameObject[] EXT_FocusSortDraderexTypeBtns;

		/// <summary>
		/// Working copies of the Inventory sort settings, which reach Inventory only when
		/// confirmed.
		/// </summary>
		private e_InvenSortType mSortTypeAttr;
		private e_InvenPropertyType mSortPropertyType;
		private e_DraderexSortType	mDraderexSortType;

		public override void Show()
		{
			base.Show();

			mSortTypeAttr = Inventory.mSortTypeAttr;
			mSortPropertyType = Inventory.mSortPropertyType;
			mDraderexSortType = Inventory.mDraderexSortType;

			// There are two buttons per sort attribute, e.g. attribute 2 with direction 1 gives
			// index 5. This matches the decoding in UpdateSortBtns only when IPS_HIGH casts to 0
			// and IPS_LOW to 1.
			int nSortTypeIndex = (int)mSortTypeAttr * 2 + (int)mSortPropertyType;
			UpdateSortBtns(nSortTypeIndex);

			int nDraderexSortTypeIndex = (int)mDraderexSortType;
			UpdateDraderexSortBtns(nDraderexSortTypeIndex);
		}
		
		public override void Hide()
		{
			base.Hide();
		}

		public override void OnBegin()
		{
			// OnBegin moves the popup to the world origin and starts it hidden.
			gameObject.transform.position = Vector3.zero;
			Hide();
		}
		public override void OnUpdate(){}
		public override void OnEnd() {}
		
		public void OnClickSortBtn(GameObject Value)
		{
			if (Value == null)
				return;

			// The clicked button's IntIndex carries the combined index that UpdateSortBtns
			// decodes.
			IntIndex kIndex = Value.GetComponent<IntIndex>();
			if (kIndex == null)
				return;

			int nIndex = kIndex.Index;
			UpdateSortBtns(nIndex);
		}

		public void OnClickDraderexSortBtn(GameObject Value)
		{
			if (Value == null)
				return;

			IntIndex kIndex = Value.GetComponent<IntIndex>();
			if (kIndex == null)
				return;

			int nIndex = kIndex.Index;
			UpdateDraderexSortBtns(nIndex);
		}

		private void UpdateDraderexSortBtns(int SortTypeIndex)
		{
			// The index is cast straight to the enum and also compared with button positions, so
			// button i must correspond to enum value i. Any exception ends the loop silently,
			// leaving the remaining buttons unchanged.
			try
			{
				SetDraderexSortType((e_DraderexSortType)SortTypeIndex);

				for (int i = 0; i < EXT_FocusSortDraderexTypeBtns.Length; ++i)
				{
					// Each button needs both state children; a button missing either one is left
					// as it was.
					Transform Enable = EXT_FocusSortDraderexTypeBtns[i].transform.FindChild("1000_Enable_1");
					Transform Disable = EXT_FocusSortDraderexTypeBtns[i].transform.FindChild("1001_Disable_1");

					if (Enable == null || Disable == null)
						continue;

					Enable.gameObject.SetActive(false);
					Disable.gameObject.SetActive(false);

					if (SortTypeIndex == i)
						Enable.gameObject.SetActive(true);
					else
						Disable.gameObject.SetActive(true);
				}
			}
			catch (System.Exception)
			{			
			}
		}

		private void UpdateSortBtns(int SortTypeIndex)
		{
			try
			{
				// Decodes the combined index, e.g. 5 gives attribute 2 and remainder 1, which
				// selects IPS_LOW. nIndex re-encodes the same value to pick the highlighted
				// button.
				int nSortType = SortTypeIndex / 2;
				e_InvenSortType ist = (e_InvenSortType)nSortType;

				int nSortProperty = SortTypeIndex % 2;
				if (nSortProperty == 0)
					SelectSortAttrType(ist, e_InvenPropertyType.IPS_HIGH);
				else
					SelectSortAttrType(ist, e_InvenPropertyType.IPS_LOW);
				
				int nIndex = nSortType * 2 + nSortProperty;

				for (int i = 0; i < EXT_FocusSortBtns.Length; ++i)
				{
					Transform Enable = EXT_FocusSortBtns[i].transform.FindChild("1000_Enable_1");
					Transform Disable = EXT_FocusSortBtns[i].transform.FindChild("1001_Disable_1");

					if (Enable == null || Disable == null)
						continue;

					Enable.gameObject.SetActive(false);
					Disable.gameObject.SetActive(false);

					if (nIndex == i)
						Enable.gameObject.SetActive(true);
					else
						Disable.gameObject.SetActive(true);
				}
			}
			catch (System.Exception)
			{
			}
		}

		private void SelectSortAttrType(e_InvenSortType st, e_InvenPropertyType pt)
		{
			mSortTypeAttr = st;
			mSortPropertyType = pt;
		}

		public void SetDraderexSortType(e_DraderexSortType t){
			mDraderexSortType = t;
		}


		// 확인 버튼.
		public void OnClickConfirmSortOk()
		{	
			Hide();

			// Hide runs first, so the popup closes even when the Inventory or TeamSetting logic is
			// missing and nothing is saved.
			Inventory kInventory = IManager<LogicManager>.Instance.Get<Inventory>();
			if (kInventory == null)
				return;

			TeamSetting kTeamSetting = IManager<LogicManager>.Instance.Get<TeamSetting>();
			if (kTeamSetting == null)
				return;

			bool hasChanged = false;


			// Only changed settings are copied and saved. If nothing changed, the inventory and
			// team are not refreshed.
			if ( (Inventory.mSortTypeAttr != mSortTypeAttr) || (Inventory.mSortPropertyType != mSortPropertyType) )
			{
				Inventory.mSortTypeAttr = mSortTypeAttr;
				Inventory.mSortPropertyType = mSortPropertyType;
				SaveData.Instance.SetInt("DGViceSortType", (int)mSortTypeAttr);
				SaveData.Instance.SetInt("DGViceSortProperty", (int)mSortPropertyType);
				hasChanged = true;
			}

			if(Inventory.mDraderexSortType != mDraderexSortType)
			{
				Inventory.mDraderexSortType = mDraderexSortType;
				SaveData.Instance.SetInt("DGViceSortDraderexType", (int)mDraderexSortType);				
				hasChanged = true;
			}

			if(!hasChanged)
			{
				return;
			}

			kInventory.InventoryUpdate();
			kTeamSetting.UpdateCurrentUseTeam();
		}
	}
}

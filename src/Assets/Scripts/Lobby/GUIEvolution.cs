/*
 * Evolution screen view: it shows the chosen unit, the evolution targets, the material slots, the
 * cost, the needed emblem and the arrows, while a separate panel lists candidate materials.
 * Callers fill it through SetSelectDraderex, SetMatterData, SetNeedMoney and SetNeedEmblem.
 * SetNeedEmblem records the emblem type that GetNeedEmblemToolTipMsg later reads, and
 * HideNeedEmblemInfo resets it to 0. Hide does not deactivate objects itself; it pops the current
 * game logic from LogicManager.
 */
namespace Game.Lobby
{
	using Common;
	using System;
	using System.Collections.Generic;
	using System.Text;

	using UnityEngine;
	using Game.User;
	using Game.Message;
	using Game.SceneUtility;
	using Game.Table;
	using Game.GUI;

	using Share;

	// 진화
	public class GUIEvolution : GameGUIIElement
	{
		public GameObject EXT_UIEvolution;

		// 진화하기 버튼
		public UIButton EXT_Button;
		public UILabel EXT_ButtonText;

		// 소모금액
		public UILabel EXT_Money;

		// 선택된 디지센트 표시 UI
		public GameObject EXT_UIDraderexSelect;
		public GUIDraderexSelect EXT_UIDraderexSelectUI;

		// 선택된 디지몬 UI
		public GUIDraderexStatus EXT_SelectedDraderex;

		// 진화가능한 디지몬 UI (0~2)
		public GUIDraderexStatus[] EXT_EvolutionDraderex;

		// 선택된 재료 디지몬UI
		public GUIDraderexStatus[] EXT_MaterialDraderex;

		// 화살표 UI
		public GameObject[] EXT_UIArrow;

		public UI2DSprite EXT_EmbelmType;
		public UILabel EXT_NeedEmblemValue;
		public GameObject EXT_EmbelmRoot;

		/// <summary>
		/// 0 means no emblem requirement is recorded, and the tooltip text is then empty.
		/// </summary>
		private int m_SelectNeedEmblemType; // 진화하려는 디지몬이 필요로 하는 엠블렘 타입

		public override void Show()
		{
			// Resets cost and arrows and moves the panel back to the origin before showing it.
			Clear();

			gameObject.transform.localPosition = Vector3.zero;
			EXT_UIEvolution.SetActive(true);
		}

		public override void Hide()
		{			
			LogicManager logicMgr = IManager<LogicManager>.Instance;
			logicMgr.PopGameLogic();

		}

		public void SetSelectEvolutionMaterial(List<IItem> itemList)
		{
			EXT_UIDraderexSelect.SetActive(true);
			EXT_UIDraderexSelectUI.UIUpdate(itemList);
		}

		public void CloseSelectEvolutionMaterial()
		{
			EXT_UIDraderexSelect.SetActive(false);
		}

		public void SetSelectDraderex(DraderexItem userItem, List<Unit> evolMonster)
		{
			EXT_UIEvolution.SetActive(true);
			EXT_SelectedDraderex.SetInfo(userItem);
			// Closes the material picker and clears every material slot before the targets are
			// filled.
			CloseSelectEvolutionMaterial();

			foreach (GUIDraderexStatus draderex in EXT_MaterialDraderex)
			{
				draderex.ClearInfo();
			}

			// 진화 슬롯 최대 3개
			for (int i = 0; i < EXT_EvolutionDraderex.Length; ++i)
			{
				// Slots past the end of evolMonster are cleared; list entries beyond the slot
				// count are ignored.
				if (evolMonster.Count <= i)
				{
					EXT_EvolutionDraderex[i].ClearInfo();
				}
				else
				{
					EXT_EvolutionDraderex[i].SetDraderexData(evolMonster[i]);
				}
			}
		}

		public void EvolutionButton(bool IsEnable)
		{
			// The UIButton is looked up on EXT_Button or its children.
			EXT_Button.GetComponentInChildren<UIButton>().isEnabled = IsEnable;
		}

		public void SetMatterData(List<EvolutionMatter> matterList)
		{
			Game.User.Inventory inven = IManager<UserManager>.Instance.Get<Game.User.Inventory>();

			// 진화 재료 슬롯 최대 4개
			for (int i = 0; i < EXT_MaterialDraderex.Length; ++i)
			{
				// Re-enabled first, so a slot disabled by an earlier call becomes clickable again
				// when it gains a requirement; matterList must have at least as many entries as
				// there are slots.
				EXT_MaterialDraderex[i].GetComponentInChildren<UIButton>().enabled = true;
				// Priority per slot: a chosen unit id, then a specific material index, then a
				// rank; a slot with none of these is cleared and its button disabled.
				if (matterList[i].selectedID != 0) // 재료 디지몬이 존재하면.
				{
					// The cast yields null if the item is not a DraderexItem.
					DraderexItem select = inven.GetItem(E_Type.DRADEREX, matterList[i].selectedID) as DraderexItem;
					EXT_MaterialDraderex[i].SetDraderexInfo(select);
				}
				else if (matterList[i].matterIndex != -1) // 한종류
				{
					EXT_MaterialDraderex[i].SetMaterial(matterList[i]);
				}
				else if (matterList[i].matterRank != -1) // 한 계급
				{
					EXT_MaterialDraderex[i].SetMaterial(matterList[i]);
				}
				else
				{
					EXT_MaterialDraderex[i].ClearInfo();
					EXT_MaterialDraderex[i].GetComponentInChildren<UIButton>().enabled = false;
				}
			}
		}

		public void SetMatterID(int ID) {}

		public void SetSpendableDraderex(DraderexItem userItem) {}

		public void HideNeedEmblemInfo()
		{
			if (EXT_EmbelmRoot == null) return;

			m_SelectNeedEmblemType = 0;
			EXT_EmbelmRoot.gameObject.SetActive(false);
		}

		public string GetNeedEmblemToolTipMsg()
		{
			// Empty when no type is recorded, the inventory is missing or the emblem has no table
			// entry.
			if (m_SelectNeedEmblemType == 0) return string.Empty;

			Game.User.Inventory inven = IManager<UserManager>.Instance.Get<Game.User.Inventory>();
			if (inven == null) return string.Empty;

			Emblem emblemInfo = Game.Table.Manager.Get<Emblem>(m_SelectNeedEmblemType);
			if (emblemInfo == null) return string.Empty;

			int emblemCount = inven.GetEmblemCount(m_SelectNeedEmblemType);

			StringBuilder sb = new StringBuilder();
			// First line: the name left-aligned in 30 characters followed by the held count with
			// its label; second line: the description.
			sb.AppendFormat("{0,-30} {1}{2}{3}\n", GameText.GetText(emblemInfo.NameStrIndex), "보유수:", emblemCount, "개");
			sb.AppendFormat("{0}", GameText.GetText(emblemInfo.DescStrIndex));

			return sb.ToString();
		}

		public void SetNeedEmblem(int type, int count)
		{
			// Any early return leaves m_SelectNeedEmblemType at its previous value.
			if (EXT_EmbelmType == null) return;
			if (EXT_NeedEmblemValue == null) return;

			Emblem emblemInfo = Game.Table.Manager.Get<Emblem>(type);
			if (emblemInfo == null) return;

			EXT_EmbelmRoot.gameObject.SetActive(true);
			EXT_EmbelmType.sprite2D = Game.SceneUtility.IconResource.CreateIconSprite(emblemInfo.icoName);
			EXT_EmbelmType.width = 55;
			EXT_EmbelmType.height = 55;

			Game.User.Inventory inven = IManager<UserManager>.Instance.Get<Game.User.Inventory>();
			int iEnblemCount = inven.GetEmblemCount(type);

			// The needed count turns red when fewer are held than needed, light otherwise.
			if (iEnblemCount < count)
			{
				// The ##,## format groups thousands: 1500 shows as "1,500", while 0 shows as an
				// empty string.
				EXT_NeedEmblemValue.text = string.Format("[FF0000]{0:##,##}[-]", count);
			}
			else
			{
				EXT_NeedEmblemValue.text = string.Format("[F8FFFF]{0:##,##}[-]", count);
			}
			m_SelectNeedEmblemType = type;
		}

		public void SetNeedMoney(int money)
		{
			// Same format as the emblem count: 25000 shows "25,000" and 0 shows nothing.
			string strMoney = string.Format("{0:##,##}", money);
			EXT_Money.text = strMoney;
		}

		public void SetArrow(int index)
		{
			for (int i = 0; i < EXT_UIArrow.Length; ++i)
			{
				// Only the arrow at index shows; -1 hides all of them.
				EXT_UIArrow[i].SetActive(index == i);
			}
		}

		public void Clear()
		{
			EXT_Money.text = "0";
			SetArrow(-1);
		}

		public override void OnBegin()
		{
			// The main panel stays hidden until Show or SetSelectDraderex activates it.
			EXT_UIEvolution.SetActive(false);
			Clear();
		}

		public override void OnUpdate()
		{
		}

		public override void OnEnd()
		{
		}
	}
}

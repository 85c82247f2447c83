/*
 * Handles the compose screen's buttons. Clicking a list entry either puts it in the first free
 * material slot or takes it back out of every slot holding it. After that, the cost and the
 * compose button are rebuilt from GUICompose's material list. The compose button then sends a
 * MixDraderex packet with the current draderex and the chosen materials. Slot state lives in
 * GUICompose and the count in LogicCompose, so nothing is sent until a click has set ComposeCount
 * above zero.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Lobby
{
	// 합성 : 재료 디지몬 고르기/풀기, 합성하기 버튼
	public class GUIComposeEvents : MonoBehaviour
	{
		// 목록의 디지몬을 누른다 : 빈 재료 칸에 넣고 (칸이 다 찼으면 넣지 않는다), 넣은 것을 다시 누르면 뺀다
		public void OnClickComposeItem()
		{
			GameObject obj = UIButton.current.gameObject;
			GUIComposeInfo info = obj.GetComponent<GUIComposeInfo>();
			LogicCompose logic = IManager<LogicManager>.Instance.Get2<LogicCompose>();
			GUICompose gui = logic.uiCompose;
			string id = info.EXT_ItemIndex.text;
			bool wasSelected = info.EXT_CheckLabel.text == "1";

			if (logic.CheckSelect(obj, id))
			{
				int slot = 0;
				// Takes the lowest slot whose check is off, e.g. slots 0 and 1 taken gives slot 2.
				while (gui.GetArrayCheck(slot))
					slot++;
				gui.SetArrayCheck(slot, true, id);
				gui.EXT_Mat_Array[slot].sprite2D = info.EXT_Icon.sprite2D;
				SlotLabel(gui, slot).text = id;
				info.SetAlpha(false);
			}
			else if (wasSelected)
			{
				gui.RemoveComposeList(int.Parse(id));
				// Every slot holding this id is cleared, not just the first one found.
				for (int slot = 0; slot < gui.EXT_Mat_Array.Length; slot++)
				{
					if (!gui.GetArrayCheck(slot) || SlotLabel(gui, slot).text != id)
						continue;
					gui.SetArrayCheck(slot, false, "0");
					gui.EXT_Mat_Array[slot].sprite2D = logic.NullSprite;
					SlotLabel(gui, slot).text = "0";
				}
				info.SetAlpha(true);
			}

			// 합성 비용 : 고른 재료마다 그 등급의 Mix 표 비용
			Game.User.Inventory inventory = IManager<UserManager>.Instance.Get<Game.User.Inventory>();
			// The cost is summed again from zero on each click, so taking a material out lowers it
			// too.
			logic.Money = 0;
			foreach (int materialID in gui.ComposeList())
				logic.Money += Game.Table.Manager.Get<Game.Table.Mix>((int)((Game.User.DraderexItem)inventory.GetItem(Share.E_Type.DRADEREX, materialID)).Data.EvGrade).NeedMoney;
			logic.SetPercentGauge(E_GaugeMode.GAUGE_ALLVIEW, 0);

			// 재료가 없으면, 머니가 모자라거나 최대 레벨이면 합성 버튼을 막는다
			logic.ComposeCount = gui.ComposeList().Count;
			logic.IsCompose();
			if (logic.ComposeCount > 0)
				logic.ChangeBtnSprite();
		}

		// 합성하기 : 고른 재료로 합성을 보낸다
		public void OnClickCompose()
		{
			LogicCompose logic = IManager<LogicManager>.Instance.Get2<LogicCompose>();
			if (logic.ComposeCount <= 0)
				return;

			Game.User.Inventory inventory = IManager<UserManager>.Instance.Get<Game.User.Inventory>();
			// The packet gets its own copy of the chosen ids.
			List<int> materials = new List<int>(logic.uiCompose.ComposeList());
			TORROVEL.SingleMonoBehaviour<Game.Network.Http>.Instance.Send(new Share.Packet.CtoS.MixDraderex((int)inventory.GetCurrentDraderexID(), materials), true, null);
		}

		static UILabel SlotLabel(GUICompose gui, int slot)
		{
			// Each slot's label child is named with the slot number plus one, e.g. slot 0 looks
			// for Index_Label_1.
			return gui.EXT_MatGameObject_Array[slot].transform.Find("Index_Label_" + (slot + 1)).GetComponent<UILabel>();
		}
	}
}

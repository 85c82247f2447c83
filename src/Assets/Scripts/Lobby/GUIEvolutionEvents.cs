using UnityEngine;
using Game.User;

namespace Game.Lobby
{
	// 진화 : 보관함에서 진화할 드라덱스 선택, 진화 재료 선택
	public class GUIEvolutionEvents : MonoBehaviour
	{
		public static void OnSelectedItem(GameObject gameObject)
		{
			GUIItemInfo info = gameObject.GetComponent<GUIItemInfo>();
			if (info == null || info.Type != Share.E_Type.DRADEREX)
				return;

			Inventory inventory = IManager<LogicManager>.Instance.Get<Inventory>();
			DraderexItem selectItem = inventory.GetItem(Share.E_Type.DRADEREX, info.ID) as DraderexItem;
			if (selectItem == null)
				return;

			inventory.OnSelectItem(info.ID);
			inventory.Hide();

			LogicEvolution.PushEvolution(selectItem.ID);
		}

		// 진화 : 재료 슬롯을 누르면 그 재료가 될 수 있는 디지몬 목록을 연다
		public void OnClickMaterial()
		{
			GUIEvolution gui = IManager<GUIManager>.Instance.GetGUIElement<GUIEvolution>();
			int index = System.Array.IndexOf(gui.EXT_MaterialDraderex, UIButton.current.GetComponent<GUIDraderexStatus>());
			gui.EXT_UIDraderexSelectUI.SelectProcedure = OnSelectedMaterial;
			IManager<LogicManager>.Instance.Get2<LogicEvolution>().OpenSelectEvolutionMaterial(index);
		}

		// 진화 : 재료 목록의 디지몬을 누른다
		public void OnClickMaterialItem()
		{
			GUIEvolution gui = IManager<GUIManager>.Instance.GetGUIElement<GUIEvolution>();
			gui.EXT_UIDraderexSelectUI.HandlingSelected(this.gameObject);
		}

		// 진화 : 진화하기 버튼. 재료, 머니, 엠블렘이 모자라면 보내지 않는다
		public void OnClickEvolution()
		{
			LogicEvolution logic = IManager<LogicManager>.Instance.Get2<LogicEvolution>();
			if (!logic.IsStartEvolution() || logic.GetEvolutionTarget() == null)
				return;

			if (!logic.IsNeedMoney())
			{
				Game.Table.Evolution table = Game.Table.Manager.Get<Game.Table.Evolution>(logic.SelectedDraderex.Index(), logic.GetEvolutionTarget().Index);
				Game.GUI.MessageBox.ShowOK(string.Format(GameText.GetText(11000008), table.Money), null, null);
				return;
			}

			if (!logic.IsNeedEmblem())
			{
				Game.GUI.MessageBox.ShowOK(logic.GetNeedEmblemAlretMsg(), null, null);
				return;
			}

			logic.Evolution();
		}

		// 진화 연출의 완료 버튼 : 연출을 닫고 진화한 드라덱스의 상세 정보로
		public void OnClickComplete()
		{
			IManager<LogicManager>.Instance.Get2<LogicEvolution>().EndEvolution();
		}

		public static void OnSelectedMaterial(GameObject gameObject)
		{
			Game.GUI.LongIndex index = gameObject.GetComponent<Game.GUI.LongIndex>();
			IManager<LogicManager>.Instance.Get2<LogicEvolution>().SelectEvolutionMaterial(index.Index);
		}
	}
}

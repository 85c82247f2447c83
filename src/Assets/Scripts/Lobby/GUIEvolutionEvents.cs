using UnityEngine;
using Game.User;

namespace Game.Lobby
{
	// 진화 : 보관함에서 진화할 드라덱스 선택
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
	}
}

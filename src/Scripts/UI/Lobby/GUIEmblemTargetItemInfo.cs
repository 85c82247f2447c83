/*
 * One selectable target slot in the inventory's emblem exchange. SetInfo shows the emblem icon,
 * keeps its table index for GetEmblemType, mirrors the icon onto the UIButton and enables it.
 * ClickSelect marks the slot and passes it to GUIInventory as the exchange target. DeSelect,
 * ActiveSelectButton(false) and ClearInfo remove the mark.
 */
using UnityEngine;

namespace Game.Lobby
{
	public class GUIEmblemTargetItemInfo : MonoBehaviour
	{
		public UI2DSprite EXT_icon;

		public UnityEngine.GameObject EXT_Select;

		protected int			m_EmblemType;
		private bool m_bSelect;

		void Awake()
		{
		}

		public int GetEmblemType()
		{
			return m_EmblemType;
		}
		/// <summary>
		/// Returns false without touching the slot when the row or EXT_icon is missing. On success
		/// the button is enabled, which allows the slot to be clicked.
		/// </summary>
		public bool SetInfo(Game.Table.Emblem item)
		{
			if (item == null || null == EXT_icon)
			{
				return false;
			}

			EXT_icon.sprite2D = Game.SceneUtility.IconResource.CreateIconSprite(item.icoName);
			EXT_icon.width = 100;
			EXT_icon.height = 100;

			m_EmblemType = item.Index;

			UIButton button = base.GetComponent<UIButton>();
			if (button != null)
			{
				button.normalSprite2D = EXT_icon.sprite2D;
			}

			ActiveSelectButton(true);

			return true;
		}

		public virtual void ClearInfo()
		{

			if (EXT_icon)
			{
				EXT_icon.sprite2D = null;
			}

			if (EXT_Select)
			{
				EXT_Select.SetActive(false);
			}

			UIButton button = base.GetComponent<UIButton>();
			if (button != null)
			{
				button.normalSprite2D = null;
			}

			m_bSelect = false;
		}

		public void ClickSelect()
		{
			m_bSelect = true;
			if (EXT_Select)
			{
				EXT_Select.SetActive(true);
			}

			// GUIInventory must already be registered with GUIManager, because the result is used
			// without a check.
			Game.Lobby.GUIInventory guiInven = IManager<GUIManager>.Instance.GetGUIElement<Game.Lobby.GUIInventory>();
			guiInven.Toggle_IgnoreDeSelectExchageEmblemTarget(this);
			guiInven.Set_ExchageEmblemTargetInfo(this);
		}

		public void DeSelect()
		{
			m_bSelect = false;
			if (EXT_Select)
			{
				EXT_Select.SetActive(false);
			}
		}

		void Update()
		{

		}

		/// <summary>
		/// Turning the button off also deselects the slot, and a missing UIButton makes the call do
		/// nothing.
		/// </summary>
		public void ActiveSelectButton(bool bActive)
		{
			UIButton button = base.GetComponent<UIButton>();
			if(button == null)
			{
				return;
			}

			button.isEnabled = bActive ;
			if (bActive == false)
			{
				DeSelect();
			}
		}
	}
}

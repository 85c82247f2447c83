/*
 * One selectable material slot in the inventory's emblem exchange. SetInfo shows the emblem's icon
 * and count, stores the table index returned by GetEmblemType, copies the icon onto the UIButton's
 * normal sprite and enables the button. ClickSelect turns on the selection mark and hands this
 * slot to GUIInventory. DeSelect, ActiveSelectButton(false) and ClearInfo turn the mark off again.
 */
using UnityEngine;

namespace Game.Lobby
{
	public class GUIEmblemMaterialItemInfo : MonoBehaviour
	{
		public UI2DSprite EXT_icon;
		
		public UILabel EXT_ValeText;
		public UnityEngine.GameObject EXT_Select;


		private bool m_bSelect;
		protected int			m_EmblemType;

		void Awake()
		{
		}

		public int GetEmblemType()
		{
			return m_EmblemType;
		}
		/// <summary>
		/// Returns silently when the row or a needed widget is missing, so the slot keeps its
		/// previous emblem type and icon.
		/// </summary>
		public void SetInfo(Game.Table.Emblem item, int Value)
		{
			if (item == null || null == EXT_icon || null == EXT_ValeText)
			{
				return;
			}

			EXT_icon.sprite2D = Game.SceneUtility.IconResource.CreateIconSprite(item.icoName);
			EXT_icon.width = 100;
			EXT_icon.height = 100;

			m_EmblemType = item.Index;
			EXT_ValeText.text = Value.ToString();

			UIButton button = base.GetComponent<UIButton>();
			if (button != null)
			{
				button.normalSprite2D = EXT_icon.sprite2D;
			}

			ActiveSelectButton(true);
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

			if (EXT_ValeText)
			{
				EXT_ValeText.text = string.Empty;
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
				EXT_Select.SetActive(m_bSelect);
			}
			// GUIInventory is used without a null check, so it must already be registered with
			// GUIManager when the slot is clicked.
			Game.Lobby.GUIInventory guiInven = IManager<GUIManager>.Instance.GetGUIElement<Game.Lobby.GUIInventory>();
			guiInven.Toggle_IgnoreDeSelectExchageEmblemTarget(this);
			guiInven.Set_ExchageEmblemMaterialInfo(this);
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
		/// Disabling the button also clears the selection. If the object has no UIButton, nothing
		/// changes, not even the mark.
		/// </summary>
		public void ActiveSelectButton(bool bActive)
		{
			UIButton button = base.GetComponent<UIButton>();
			if(button == null)
			{
				return;
			}

			button.isEnabled = bActive;
			if(bActive == false)
			{
				DeSelect();
			}
		}
	}
}

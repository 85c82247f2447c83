/*
 * Shows one emblem's icon, localized name and held count. SetInfo fills the three widgets, and
 * ClearInfo blanks them for reuse.
 */
using UnityEngine;

namespace Game.Lobby
{
	public class GUIEmblemItemInfo : MonoBehaviour
	{
		public UI2DSprite EXT_icon;
		
		public UILabel EXT_NameText;
		public UILabel EXT_ValeText;

		protected int			m_Value;		//보유 수량
		protected int			m_EmblemType;
	
		void Awake()
		{
		}
		/// <summary>
		/// Returns false and changes nothing if the row or any of the three widgets is missing.
		/// Otherwise it sizes the icon to 50x50 and shows Value 12 as "X12".
		/// </summary>
		public bool SetInfo(Game.Table.Emblem info, int Value)
		{
			if (info == null || null == EXT_icon || null == EXT_NameText || null == EXT_ValeText)
			{
				return false;
			}

			EXT_icon.sprite2D = Game.SceneUtility.IconResource.CreateIconSprite(info.icoName);
			EXT_icon.width = 50;
			EXT_icon.height = 50;
			EXT_NameText.text =	GameText.GetText(info.NameStrIndex);
			EXT_ValeText.text = string.Format("X{0}", (Value));

			return true;
		}

		public virtual void ClearInfo()
		{

			if (EXT_icon)
			{
				EXT_icon.sprite2D = null;
			}

			if (EXT_NameText)
			{
				EXT_NameText.text = string.Empty;
			}

			if (EXT_ValeText)
			{
				EXT_ValeText.text = string.Empty;
			}
		}


		void Update()
		{

		}

	}
}

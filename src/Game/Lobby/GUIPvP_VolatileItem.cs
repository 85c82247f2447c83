/*
 * Represents one buff shop entry in the PvP purchase list. SetInfo loads the BuffShop row's icon,
 * name and price and resets the selection. ClickSelect toggles the selection and asks
 * MessageObject to recompute the total, while Select and DeSelect set the state without sending
 * that message.
 */
using UnityEngine;

namespace Game.Lobby
{
	public class GUIPvP_VolatileItem : MonoBehaviour
	{
		public UI2DSprite EXT_icon;
		public UILabel EXT_Name;
		public UILabel EXT_BuyMoney;
		public GameObject EXT_Select;
		bool m_bSelect = false;

		protected int mBuffShopID;
		int mBuyMoney = 0;

		public GameObject MessageObject { get; set; }
		
		public int GetBuyMoney()
		{
			return mBuyMoney;
		}

		void Awake()
		{

		}	

		public bool IsSelect()
		{
			return m_bSelect;
		}

		public int GetBuffShopID()
		{
			return mBuffShopID;
		}

		public void SetInfo(Game.Table.BuffShop item)
		{
            // Returning here touches nothing, so the price and ID keep their earlier values when
            // the item or the icon is missing.
            if (item == null || EXT_icon == null)
                return;

			m_bSelect = false;
			if(EXT_Select)
			{
				EXT_Select.SetActive(false);
			}

			EXT_icon.sprite2D = Game.SceneUtility.IconResource.CreateIconSprite(item.icoPath);
			EXT_icon.width = 100;
			EXT_icon.height = 100;
			mBuyMoney = item.price;
			mBuffShopID = item.index;
			EXT_Name.text = GameText.GetText(item.StringIndex);
			// The ##,## pattern inserts a group separator, so 12345 gives 12,345, and a price of 0
			// yields empty text.
			EXT_BuyMoney.text = string.Format("{0:##,##}", item.price);


		}
		public virtual void ClearInfo()
		{
			if(EXT_icon)
			{
				EXT_icon.sprite2D = null;
			}
			if(EXT_Select)
			{
				EXT_Select.SetActive(false);
			}
			if(EXT_Name)
			{
				EXT_Name.text = string.Empty;
			}

			m_bSelect = false;
		}

		public void ClickSelect()
		{
			// 선택이 안되어있는 아이템 선택하면
			m_bSelect = !m_bSelect;
			if(EXT_Select)
			{
				EXT_Select.SetActive(m_bSelect);
			}

			// 금액 계산 
			if( MessageObject != null)
			{
				MessageObject.SendMessage("UppdateBuyPvPPrice");
			}
			
		}
		public void DeSelect()
		{			
			m_bSelect = false;
			if(EXT_Select)
			{
				EXT_Select.SetActive(false);
			}
		}
		public void Select()
		{			
			m_bSelect = true;
			if(EXT_Select)
			{
				EXT_Select.SetActive(m_bSelect);
			}
		}

		void Update()
		{
		}
	}
}

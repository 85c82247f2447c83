/*
 * Fills one shop entry widget from either a shop product row or a gacha group row, setting its
 * icon texture, title, caption and price text and switching on the currency icon that matches the
 * price type. The same widget reports its width for grid layout, swaps the buy button's click
 * handler, and can mark itself as ended.
 */
using UnityEngine;
using Game.Lobby;
using Game.SceneUtility;

namespace Game.Lobby
{
	///<summary>
	///
	/// 상품 처리
	///
	///</summary>
	public class Product : MonoBehaviour
	{
		public UITexture EXT_Icon;
		public UILabel EXT_TitleText;
		public UILabel EXT_CaptionText;
		public UILabel EXT_ProductText;
		/// <summary>
		/// Indexed by the price type cast to int, so slot order must follow the enum order, except
		/// that INAPP_WON is mapped to slot 5.
		/// </summary>
		public GameObject[] EXT_IconList;
		public UIButton EXT_BuyButton;
		public GameObject EXT_LimitedEnd;
		public float GridSpace = 10;

		public void SetProduct(Game.Table.ShopProduct data)
		{
			EXT_Icon.mainTexture = SpriteResource.GenerateT(data.ProductIcon);
			EXT_Icon.transform.localScale = Vector3.one;

			// A title index of 0 means the entry has no title, so the label is left empty instead
			// of being looked up.
			EXT_TitleText.text = data.TitleStringIndex == 0 ? string.Empty : GameText.GetText(data.TitleStringIndex);

			EXT_CaptionText.text = GameText.GetText(data.DescStringIndex);

			int icon = 0;
			E_ShopPayType type = data.PriceType;
			
			icon = (int)type;

			// In-app purchases in won always use slot 5, whatever their enum value is.
			if (type == E_ShopPayType.INAPP_WON)
				icon = 5;

			// For event points the slot picked by the enum value has its sprite replaced with the
			// event coin before the loop below turns it on, so that slot's object needs a
			// UI2DSprite component.
			if (type == E_ShopPayType.EVENT_POINT)
			{
				UI2DSprite eventAtlas = EXT_IconList[icon].GetComponent<UI2DSprite>();
				eventAtlas.sprite2D = IconResource.CreateIconSprite("Data/GUI/Event/EventCoin.png");
			}

			// Turns on only the matching slot; if the index is past the end of the list, every
			// icon is turned off.
			for (int i = 0; i < EXT_IconList.Length; ++i)
			{
				if (i == icon)
					EXT_IconList[i].SetActive(true);
				else
					EXT_IconList[i].SetActive(false);
			}
			
			EXT_ProductText.text = data.PriceValue.ToString();
		}

		public void SetProduct(Game.Table.GachaGroup data)
		{
			EXT_Icon.mainTexture = SpriteResource.GenerateT(data.IconRes);

			EXT_TitleText.text = data.NameStringIndex == 0 ? string.Empty : GameText.GetText(data.NameStringIndex);

			EXT_CaptionText.text = GameText.GetText(data.DescStringIndex);

			// Unlike the shop product overload, the gacha price type is used as the slot index
			// with no remapping.
			int icon = (int)data.PriceType;

			for (int i = 0; i < EXT_IconList.Length; ++i)
			{
				if (i == icon)
					EXT_IconList[i].SetActive(true);
				else
					EXT_IconList[i].SetActive(false);
			}

			EXT_ProductText.text = data.Price.ToString();
		}

		public float GetGridWidth()
		{
			var col = gameObject.GetComponent<BoxCollider>();

			// Width is the collider's x size plus the gap, e.g. a size of 100 with GridSpace 10
			// gives 110.
			return col.size.x + GridSpace;
		}

		public void SetButtonDelegate(EventDelegate e)
		{
			// Clearing first keeps exactly one handler on the button, so repeated calls replace it
			// instead of stacking.
			EXT_BuyButton.onClick.Clear();
			EXT_BuyButton.onClick.Add(e);
		}

		public EventDelegate GetButtonDelegate()
		{
			// Returns the first handler, or null when none is set, for example after LimitedEnd.
			if (EXT_BuyButton.onClick.Count > 0)
				return EXT_BuyButton.onClick[0];
			return null;
		}

		public void LimitedEnd()
		{
			EXT_LimitedEnd.SetActive(true);
			// Removing the handlers makes the buy button do nothing; a later SetButtonDelegate
			// call adds one again.
			EXT_BuyButton.onClick.Clear();
		}
	}
}

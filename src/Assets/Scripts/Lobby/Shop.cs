/*
 * Fills a market UI from shop table rows and shows it. Each row becomes a contents tab, and its
 * product group is filled with products gathered from two product tables. SetShopData must run
 * before OpenShop, because tab setup and product creation both read the stored rows and UI. Tab
 * positions are zero-based while a row's TabIndex is one-based. The first tab of a non-exchange
 * shop also gets gacha entries, chosen by the player's tutorial step.
 */
using UnityEngine;
using Game.Lobby;
using static Share.Const_Tutorial;
using Game;
using System.Collections.Generic;

public class Shop
{
	public const int CONTENTS_TAB_MAX = 5;
	GUIMarketBase m_uiShop;
	List<Game.Table.Shop> m_data;
	List<Game.Table.ShopProduct> m_product;
	/// <summary>
	/// Starts at -1 so that the first SelectTab call is never skipped, even for offset 0.
	/// </summary>
	int m_selectTabIndex = -1;
	
	public Shop()
	{
	}

	public E_ShopType ShopType{get;set;}

	public void SetShopData(GUIMarketBase uiShop, List<Game.Table.Shop> data)
	{
		m_uiShop = uiShop;
		m_data = data;

		if (m_uiShop == null)
			Debug.LogError("SetShopData ui NULL");
		// Only logs; the values are still stored as given.
		if (data == null || m_data.Count == 0)
			Debug.LogError("SetShopData Length 0 or NULL");
	}

	/// <summary>
	/// Returns ShopProductList matches first, then CashPurchaseList matches, each in table
	/// enumeration order.
	/// </summary>
	public static List<Game.Table.ShopProduct> GetShopProductList(int productGroupIndex)
	{
		List<Game.Table.ShopProduct> list = new List<Game.Table.ShopProduct>();

		foreach(var item in Game.Table.Manager.GetTable<Game.Table.ShopProductList>().Elements)
		{
			var data = (Game.Table.ShopProductList)item.Value;
			if (data == null)
			{
				Debug.Log("invalid Shop Data " );
				continue;
			}
			
			if (data.Data.ProductGroup == productGroupIndex)
			{
				list.Add(data.Data);
			}
		}


		foreach(var item in Game.Table.Manager.GetTable<Game.Table.CashPurchaseList>().Elements)
		{
			var data = (Game.Table.CashPurchaseList)item.Value;
			if (data == null)
			{
				Debug.Log("invalid Shop Data " );
				continue;
			}
			
			if (data.Data.ProductGroup == productGroupIndex)
			{
				list.Add(data.Data);
			}
		}

		return list;
	}


	public void OpenShop()
	{
		UpdateContentsTab();

		for (int i = 0; i < m_data.Count; ++i)
			CreateProduct(m_data[i]);

		m_uiShop._Show();
	}

	public void ClearShop()
	{
		m_uiShop._Clear();
	}

	public void CloseShop()
	{
		m_uiShop._Clear();
		m_uiShop._Hide();
	}

	public void SelectTab(int offset)
	{
		// Reselecting the current tab does nothing, so the UI is not repositioned again.
		if (m_selectTabIndex == offset)
			return;

		m_selectTabIndex = offset;

		m_uiShop._SelectContentsTab(offset);
		m_uiShop._Reposition(offset);
	}
	
	public int GetBuyValue(int productIndex)
	{
		var table = Game.Table.Manager.Get<Game.Table.ShopProductList>(productIndex);

		Game.Table.ShopProduct data;
		// Looks in ShopProductList first and falls back to CashPurchaseList when no row is found
		// there.
		if (table != null)
		{
			data = table.Data;
		}
		else
		{
			var item = Game.Table.Manager.Get<Game.Table.CashPurchaseList>(productIndex);
			data = item.Data;
		}
		
		return data.PriceValue;
	}

	void UpdateContentsTab()
	{
		// Shows one tab per row, up to five, and hides unused slots with empty text. For example,
		// three rows show slots 0 to 2 and hide slots 3 and 4.
		for (int i = 0; i < CONTENTS_TAB_MAX; ++i)
		{
			if (i < m_data.Count)
				m_uiShop._SetContentsTab(true, i, GameText.GetText(m_data[i].TabStringIndex));
			else
				m_uiShop._SetContentsTab(false, i, string.Empty);
		}
	}

	Game.Table.Shop GetShopByTab(int tabIndex)
	{
		// Tab 0 finds the row whose TabIndex is 1.
		tabIndex++;

		return m_data.Find(a=> a.TabIndex == tabIndex);
	}

	void CreateProduct(Game.Table.Shop shop) 
	{
		// Overwritten for each row, so this holds only the last row's products.
		m_product = GetShopProductList(shop.ProductGroup);

		for (int i = 0; i < m_product.Count; ++i)
			m_uiShop._CreateProduct(shop.TabIndex - 1, m_product[i]);

		if (m_uiShop._GetShopType() == E_ShopType.EXCHANGE_SHOP)
			return;

		if (shop.TabIndex == 1)
		{
				List<int> groupID = new List<int>();
				var info = Game.IManager<UserManager>.Instance.GetInformation();
				if (info.TutorialStep == TUTORIAL_STEP.TUTORIAL_DRADEREX_EVOLUTION)
				{
					foreach( System.Collections.Generic.KeyValuePair<long, Game.Table.ITableItem> element in Game.Table.Manager.GetTable<Game.Table.GachaGroup>().Elements)
					{
						var data = (Game.Table.GachaGroup)element.Value;

						if (data.GroupID != 999 /*tuto only groupid*/)
						continue;
						
						m_uiShop._CreateGacha(shop.TabIndex - 1, data);
					}
				}
				else
				{
					// Seeding 999 skips the tutorial-only groups, and each shown GroupID is
					// created only once, from the first row found with it.
					groupID.Add(999);
					foreach( System.Collections.Generic.KeyValuePair<long, Game.Table.ITableItem> element in Game.Table.Manager.GetTable<Game.Table.GachaGroup>().Elements)
					{
						var data = (Game.Table.GachaGroup)element.Value;

						if (data.showFlag == false)
							continue;

						if (groupID.Contains(data.GroupID))
							continue;	

						groupID.Add(data.GroupID);
						m_uiShop._CreateGacha(shop.TabIndex - 1, data);
				  }
				}
		}
	}
}

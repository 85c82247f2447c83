/*
 * Fills one in-app shop popup from a ShopInstance row: one purchase button per layer with its
 * price text and purchase id, an optional banner, and the panel depth it is drawn at. Clicks hand
 * the purchase id to LogicMarket or close the popup through LogicInstanceShopRoot.
 */
using UnityEngine;
using Game;
using Game.User;
using Game.Table;
using Game.SceneUtility;

public class GUIInstanceShop : MonoBehaviour 
{
	public GameObject[] EXT_Buttons;
	public UIGrid		EXT_Grid;
	public UI2DSprite		EXT_Banner;
	public UIPanel		EXT_Panel;
	
	public int			ShopIndex = 0;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void SetShop(ShopInstance shopData,int depth)
	{
		EXT_Panel.depth = depth;
		
		ShopIndex = shopData.Index;
		
		Information userinfo = IManager<UserManager>.Instance.GetInformation();
		
		// Layers, purchase ids and EXT_Buttons share the index i. A purchase id of 0 hides that
		// button, and a button is disabled when its limit-purchase group is already in the user's
		// LimitiedPurchase.
		for(int i=0;i<shopData.LayerPriceString.Length;i++)
		{
			if(shopData.LayerPurchaseIndex[i] == 0)
			{
				EXT_Buttons[i].SetActive(false);
			}
			else
			{
				CashPurchaseList cashData = Game.Table.Manager.Get<CashPurchaseList>(shopData.LayerPurchaseIndex[i]);
				
				EXT_Buttons[i].SetActive(true);
				EXT_Buttons[i].GetComponentInChildren<UILabel>().text = GameText.GetText(shopData.LayerPriceString[i]);
				EXT_Buttons[i].GetComponentInChildren<Game.GUI.IntIndex>().Index = shopData.LayerPurchaseIndex[i];
				EXT_Buttons[i].GetComponent<UIButton>().isEnabled = !userinfo.LimitiedPurchase.Contains(cashData.Data.LimitPurchaseGroup);
			}
		}
		
		EXT_Grid.Reposition();
		
		if (!string.IsNullOrEmpty(shopData.Bannerimagepath))
        {
			EXT_Banner.sprite2D = Game.SceneUtility.SpriteResource.Generate(shopData.Bannerimagepath);
		}
	}
	
	// 상품 버튼 : 그 현금 상품(IntIndex)을 결제하고, 끝나면 이 상점을 닫는다
	public void OnClickPurchase()
	{
		IManager<LogicManager>.Instance.Get2<LogicMarket>().RequestInAppPurchase(UIButton.current.GetComponentInChildren<Game.GUI.IntIndex>().Index, gameObject);
	}
	
	// 닫기 : 다음 상점으로 (오늘 그만 보기는 이 상점을 오늘 다시 열지 않는다)
	public void OnClickClose()
	{
		IManager<LogicManager>.Instance.Get2<LogicInstanceShopRoot>().CloseShop();
	}
	
	/// <summary>
	/// Records ShopIndex, taken from the last SetShop call, then closes the same way as
	/// OnClickClose.
	/// </summary>
	public void OnClickDailyClose()
	{
		LogicInstanceShopRoot.SetDailyClose(ShopIndex);
		OnClickClose();
	}
}

/*
 * Fills per-tab scroll grids with pooled product cards for shop products and gacha groups, and
 * wires each card's buy button to a click handler chosen by its payment type. OnBegin does the
 * one-time setup: it registers the pool, tags each tab with its position, fills the two pay-type
 * handler maps, and shows or hides the event tab at index 4. CreateProduct and CreateGacha depend
 * on that setup, and they record every card in m_productList so that Clear can return the cards to
 * the pool and LimitedEnd can find them later.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Game;
using Game.Lobby;
using Game.Table;
using Manager = Game.Table.Manager;
using Game.User;
using Game.GUI;

//상점
public class GUIMarket : GameGUIIElement , GUIMarketBase
{
    public GUIMarketEvents EXT_Events;
    public UIGrid EXT_TabGrid;
    public GameObject[] EXT_Tab;
    /// <summary>
    /// EXT_ProductScroll, EXT_ProductGrid, EXT_TabSelectIcon and EXT_TabText are indexed by the
    /// same tab index; SelectContentsTab loops over EXT_ProductScroll's length and indexes
    /// EXT_TabSelectIcon with it, so that array must be at least as long.
    /// </summary>
    public UIScrollView[] EXT_ProductScroll;
    public UIGrid[] EXT_ProductGrid;
    public UILabel[] EXT_TabText;
    public GameObject[] EXT_TabSelectIcon;
    public GameObject EXT_PremiumPrefab;
    public GameObject EXT_BaseProductPrefab;
    public GameObject EXT_EggPrefab;
    public GameObject EXT_BoosterPrefab;
    [SerializeField] Subscription m_subscription;
    /// <summary>
    /// Guards OnBegin so the pool registration and the dictionary Adds run only once; adding the
    /// same key a second time would throw.
    /// </summary>
    bool m_setuipool = false;

    List<GameObject> m_productList = new List<GameObject>();
    /// <summary>
    /// CreateProduct indexes this map directly, so a price type with no entry here throws
    /// KeyNotFoundException; LimitedEnd also skips any card whose delegate is not one of these
    /// values.
    /// </summary>
    Dictionary<E_ShopPayType, EventDelegate> m_events = new Dictionary<E_ShopPayType, EventDelegate>();
    Dictionary<E_GachaPayType, EventDelegate> m_gachaEvents = new Dictionary<E_GachaPayType, EventDelegate>();

    public void _Init() { }
    public void _Clear() { this.Clear(); }
    public void _Show() { this.Show(); }
    public void _Hide() { this.Hide(); }
    public E_ShopType _GetShopType() { return E_ShopType.MAINSHOP; }

    public override void Show()
    {
        this.gameObject.SetActive(true);
    }
    public void ShowAfterEffect()
    {
        this.gameObject.SetActive(true);

        LogicMainLobby mainLobby = IManager<LogicManager>.Instance.Get2<LogicMainLobby>();
        mainLobby.ShowSceneInfo(SHOW_MAINSTAGE_TYPE.PRODUCT_PURCHASE_EFFECT);
    }
    public override void Hide()
    {
        // Closing works by popping the current game logic; the object is not deactivated here.
        IManager<LogicManager>.Instance.PopGameLogic();
    }
    protected override void ShowOption()
    {
    }
    protected override void HideOption()
    {
    }
    
    public override void OnBegin()
    {
        if (m_setuipool) { return; }

        m_setuipool = true;

        // The setup callback adds an IntIndex to each pooled object, and the Create methods later
        // read that component back.
        UIPool.Pooling(GameDefine.UIPrefabTable.MarketProduct, EXT_BaseProductPrefab, OnProductItemSetting, true);
        
        for (int i = 0; i < EXT_Tab.Length; ++i)
        {
            IntIndex intIndex = EXT_Tab[i].AddComponent<IntIndex>();
            intIndex.Index = i;
        }
        
        m_gachaEvents.Add(E_GachaPayType.MONEY, new EventDelegate(EXT_Events.OnClickGachaShop));
        m_gachaEvents.Add(E_GachaPayType.CARAT, new EventDelegate(EXT_Events.OnClickCashGachaShop));
        // The friendship-point gacha reuses the same handler as the money gacha.
        m_gachaEvents.Add(E_GachaPayType.FRIENDSHIP_POINT, new EventDelegate(EXT_Events.OnClickGachaShop));

        m_events.Add(E_ShopPayType.MONEY, new EventDelegate(EXT_Events.OnClickNormalShop));
        m_events.Add(E_ShopPayType.CARAT, new EventDelegate(EXT_Events.OnClickNormalShop));
        m_events.Add(E_ShopPayType.FRIENDSHIP_POINT, new EventDelegate(EXT_Events.OnClickNormalShop));
        m_events.Add(E_ShopPayType.EVENT_POINT, new EventDelegate(EXT_Events.OnClickNormalShop));
        m_events.Add(E_ShopPayType.INAPP_WON, new EventDelegate(EXT_Events.OnClickPayCashShop));
        m_events.Add(E_ShopPayType.INAPP_DOLLAR, new EventDelegate(EXT_Events.OnClickPayCashShop));

        CheckTableWorldEvent();
    }

    void CheckTableWorldEvent()
    {
        // Reads the shop table row keyed 5; if that row is missing, tab 4 keeps whatever state it
        // already has.
        Game.Table.Shop shop = Manager.Get<Game.Table.Shop>(5);
        if (shop == null) { return; }

        List<ShopProduct> productList = Shop.GetShopProductList(shop.ProductGroup);

        // The first product with ShowFlag set enables the event tab; if none has it set, tab 4 is
        // hidden.
        foreach (ShopProduct product in productList)
        {
            if (product.ShowFlag)
            {
                EnableEventShop();
                return;
            }
        }

        EXT_Tab[4].gameObject.SetActive(false);
    }

    private void OnProductItemSetting(GameObject gameObject)
    {
        gameObject.AddComponent<IntIndex>();
    }

    public override void OnUpdate()
    {
    }

    public override void OnEnd()
    {
    }   
    
    public void _SelectContentsTab(int offset)
    {
        SelectContentsTab(offset);
    }
    /// <summary>
    /// With three scrolls and offset 2, scroll 2 and icon 2 are shown while 0 and 1 are hidden; an
    /// out-of-range offset hides them all.
    /// </summary>
    public void SelectContentsTab(int offset)
    {
        for(int i = 0; i < EXT_ProductScroll.Length; ++i)
        {
            if (offset == i)
            {
                EXT_ProductScroll[i].gameObject.SetActive(true);
                EXT_TabSelectIcon[i].SetActive(true);
            }
            else
            {
                EXT_ProductScroll[i].gameObject.SetActive(false);
                EXT_TabSelectIcon[i].SetActive(false);
            }
        }
    }
    public void EnableEventShop()
    {
        // Widens the tab cells to 220 and re-lays out the grid before tab 4 is shown.
        EXT_TabGrid.cellWidth = 220;
        EXT_TabGrid.Reposition();
        EXT_Tab[4].SetActive(true);
    }

    public void Clear()
    {
        // Every card goes back to the pool; after this, LimitedEnd finds nothing to update.
        foreach(GameObject product in m_productList)
        {
            UIPool.Return(GameDefine.UIPrefabTable.MarketProduct, product);
        }
        m_productList.Clear();
    }

    public void _Reposition(int tabIndex)
    {
        Reposition(tabIndex);
    }
    public void Reposition(int tabIndex)
    {
        // Call this after adding cards: it scrolls back to the start and lays out the grid's new
        // children.
        EXT_ProductScroll[tabIndex].ResetPosition();
        EXT_ProductGrid[tabIndex].Reposition();
    }
    public void _SetContentsTab(bool isEnable, int index, string nameText= "")
    {
        SetContentsTab(isEnable, index, nameText);
    }
    public void SetContentsTab(bool isEnable, int index, string nameText = "")
    {
        // The label text is set even when the tab is being disabled.
        EXT_TabText[index].text = nameText;
        EXT_Tab[index].gameObject.SetActive(isEnable);
    }

    public void _CreateProduct(int scrollIndex, ShopProduct data)
    {
        CreateProduct(scrollIndex, data);
    }
    public void CreateProduct(int scrollIndex, ShopProduct data)
    {
        // Hidden products are skipped before any card is taken from the pool.
        if (false == data.ShowFlag) { return; }

        GameObject product = UIPool.Request(GameDefine.UIPrefabTable.MarketProduct);
        m_productList.Add(product);

        IntIndex intIndex = product.GetComponent<IntIndex>();
        // The product index stored here is what LimitedEnd uses for its table lookups.
        intIndex.Index = data.Index;

        Product productScript = product.GetComponent<Product>();
        productScript.SetProduct(data);
        productScript.SetButtonDelegate(m_events[data.PriceType]);

        UIGrid productGrid = EXT_ProductGrid[scrollIndex];
        // Each card overwrites the grid's cell width, so the last card added decides the width
        // used for the whole grid.
        productGrid.cellWidth = productScript.GetGridWidth();
        product.transform.parent = productGrid.transform;
        product.transform.localScale = Vector3.one;
        // Scale and position are reset after reparenting; the real placement comes from the grid's
        // Reposition.
        product.transform.localPosition = Vector3.zero;

        // A card whose limit group is already exhausted is shown as ended.
        if(LogicMarket.IsLimited(data.LimitPurchaseGroup))
        {
            productScript.LimitedEnd();
        }
    }

    public void _CreateGacha(int scrollIndex, GachaGroup data)
    {
        CreateGacha(scrollIndex, data);
    }
    public void CreateGacha(int scrollIndex, GachaGroup data)
    {
        // Unlike CreateProduct, this method has no ShowFlag or limit check, and the IntIndex holds
        // the group ID.
        GameObject product = UIPool.Request(GameDefine.UIPrefabTable.MarketProduct);
        m_productList.Add(product);

        IntIndex intIndex = product.GetComponent<IntIndex>();
        intIndex.Index = data.GroupID;

        Product productScript = product.GetComponent<Product>();
        productScript.SetProduct(data);
        productScript.SetButtonDelegate(m_gachaEvents[data.PriceType]);

        UIGrid productGrid = EXT_ProductGrid[scrollIndex];
        productGrid.cellWidth = productScript.GetGridWidth();
        product.transform.parent = productGrid.transform;
        product.transform.localScale = Vector3.one;
        product.transform.localPosition = Vector3.zero;

        GameUtil.CheckTutorialScrollDrag(product);
    }
    public void SetSubscription()
    {
        Information userInformation = IManager<UserManager>.Instance.GetInformation();

        m_subscription.Cliear();
        // Days since registration come out negative: registered 10.4 days ago gives TotalDays of
        // -10.4, which truncates to -10, and 30 - 10 = 20 becomes "20Day". Once 30 or more days
        // have passed, the result is 0 or less and only Cliear takes effect.
        TimeSpan remainTime = userInformation.SubscriptionRegistDate.Subtract(DateTime.Now);
        int subScriptionDay = 30 + (int)remainTime.TotalDays;
        if (0 < subScriptionDay)
        {
            string timeText = subScriptionDay.ToString() + "Day";
            m_subscription.SetSubscription(timeText);
        }       
    }
    public void _LimitedEnd(int limitedGroup)
    {
        LimitedEnd(limitedGroup);
    }
    private void LimitedEnd(int limitedGroup)
    {
        foreach (GameObject go in m_productList)
        {
            Product pd = go.GetComponent<Product>();
            // Cards whose delegate is not in m_events, such as the card-pay gacha, are passed
            // over.
            if (false == m_events.ContainsValue(pd.GetButtonDelegate())) { continue; }

            int id = go.GetComponent<IntIndex>().Index;
            int group = 0;

            // The ID is checked against CashPurchaseList first and then ShopProductList; an ID
            // found in neither keeps group 0, so passing limitedGroup 0 would end those cards.
            if (Manager.ContainsKey<CashPurchaseList>(id))
            {
                group = Manager.Get<CashPurchaseList>(id).Data.LimitPurchaseGroup;
            }
            else if (Manager.ContainsKey<ShopProductList>(id))
            {
                group = Manager.Get<ShopProductList>(id).Data.LimitPurchaseGroup;
            }

            if (group != limitedGroup) { continue; }

            pd.LimitedEnd();
        }
    }
}

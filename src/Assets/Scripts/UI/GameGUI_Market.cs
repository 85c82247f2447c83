/*
 * Runs the exchange shop screen. GUIExchangeMarket implements GUIMarketBase, and each
 * underscore-prefixed member forwards to its own public or private method. On the first OnBegin,
 * the element registers a pool of product-item prefabs, tags each tab with its index and maps each
 * pay type to a click handler. The create methods take pooled objects, bind them to gacha or shop
 * data and a handler, and parent them under the grid of a chosen tab. Clear hands them all back.
 * LimitedEnd marks the shop products that belong to a purchase-limit group.
 */
using UnityEngine;
using System.Collections.Generic;
using Bifrost.Event;
using Share;
using Game;
using Game.GUI;
using Game.Lobby;
using Game.Table;
using Manager = Game.Table.Manager;
using Game.SceneUtility;

/// <summary>
/// The surface a market screen exposes, so that callers can drive it by shop type without knowing
/// the concrete class.
/// </summary>
public interface GUIMarketBase
{
    E_ShopType _GetShopType();
    void _Show();
    void _Clear();
    void _SelectContentsTab(int offset);
    void _Init();
    void _Hide();
    void _Reposition(int tabIndex);
    void _SetContentsTab(bool isEnable, int index, string nameText = "");
    void _CreateGacha(int scrollIndex, GachaGroup data);
    void _CreateProduct(int scrollIndex, ShopProduct data);
    void _LimitedEnd(int limitedGroup);
}
public class GUIExchangeMarket : GameGUIIElement, GUIMarketBase
{
    public GUIMarketEvents EXT_Events = null;
    public UIGrid EXT_TabGrid = null;
    public GameObject[] EXT_Tab = null;
    public UIScrollView[] EXT_ProductScroll = null;
    public UIGrid[] EXT_ProductGrid = null;
    public UILabel[] EXT_TabText = null;
    public GameObject[] EXT_TabSelectIcon = null;
    public GameObject EXT_ExchangeMarketItemPrefab = null;

    /// <summary>
    /// Every pooled object handed out since the last Clear. Clear and LimitedEnd both iterate this
    /// list, so each object created must be added to it.
    /// </summary>
    private List<GameObject> m_productList = new List<GameObject>();
    /// <summary>
    /// Guards OnBegin so that pooling, tab tagging and handler registration run only once.
    /// </summary>
    private bool m_setuipool = false;
    /// <summary>
    /// Pay type to click handler. The create methods index these maps directly, so a pay type that
    /// OnBegin did not register raises KeyNotFoundException.
    /// </summary>
    private Dictionary<E_ShopPayType, EventDelegate> m_events = new Dictionary<E_ShopPayType, EventDelegate>();
    private Dictionary<E_GachaPayType, EventDelegate> m_gachaEvents = new Dictionary<E_GachaPayType, EventDelegate>();
    public E_ShopType _GetShopType()
    {
        return E_ShopType.EXCHANGE_SHOP;
    }
    public override void Show()
    {
        gameObject.SetActive(true);
    }
    public void _Clear()
    {
        Clear();
    }
    public void _Show()
    {
        Show();
    }
    public void _Init()
    {

    }
    public void OnHide()
    {
        LogicManager logicMgr = IManager<LogicManager>.Instance;
        logicMgr.PopGameLogic();
    }
    public void _Hide()
    {
        Hide();
    }
    public void _LimitedEnd(int limitedGroup)
    {
        LimitedEnd(limitedGroup);
    }
    private void LimitedEnd(int limitedGroup)
    {
        // Only products whose button delegate equals a value in m_events, the shop handlers, are
        // checked. Each one's IntIndex is looked up in CashPurchaseList first, then
        // ShopProductList, with group 0 if neither holds it. For example, with limitedGroup 3, a
        // ShopProductList entry in group 3 is marked as ended.
        foreach (var item in m_productList)
        {
            var product = item.GetComponent<Product>();
            if (!m_events.ContainsValue(product.GetButtonDelegate()))
                continue;
            var index = item.GetComponent<IntIndex>().Index;
            int limitPurchaseGroup = 0;
            if (Manager.ContainsKey<CashPurchaseList>(index))
            {
                limitPurchaseGroup = Manager.Get<CashPurchaseList>(index).Data.LimitPurchaseGroup;
            }
            else if (Manager.ContainsKey<ShopProductList>(index))
            {
                limitPurchaseGroup = Manager.Get<ShopProductList>(index).Data.LimitPurchaseGroup;
            }
            if (limitPurchaseGroup != limitedGroup)
                continue;
            product.LimitedEnd();
        }
    }
    public override void Hide()
    {        
        gameObject.SetActive(false);
    }
    protected override void ShowOption()
    {
    }
    protected override void HideOption()
    {

    }
    public override void OnBegin()
    {
        if (m_setuipool)
            return;

        m_setuipool = true;
        Clear();

        // Pool key 31 is the same key that Request and Return use below.
        UIPool.Pooling(31, EXT_ExchangeMarketItemPrefab, null, true);        

        for (int i = 0; i < EXT_Tab.Length; i++)
        {
            // Each tab carries its position in EXT_Tab as an IntIndex, adding the component when
            // missing.
            IntIndex index = EXT_Tab[i].GetComponent<IntIndex>();
            if (index == null)
                index = EXT_Tab[i].AddComponent<IntIndex>();
            index.Index = i;
        }

        gameObject.SetActive(false);       
        // Both maps are cleared before filling, because Dictionary.Add throws on a duplicate key.
        m_gachaEvents.Clear();
        m_events.Clear();
        m_gachaEvents.Add(E_GachaPayType.MONEY, new EventDelegate(EXT_Events.OnClickGachaShop));
        m_gachaEvents.Add(E_GachaPayType.CARAT, new EventDelegate(EXT_Events.OnClickCashGachaShop));
        m_gachaEvents.Add(E_GachaPayType.FRIENDSHIP_POINT, new EventDelegate(EXT_Events.OnClickGachaShop));
        m_events.Add(E_ShopPayType.MONEY, new EventDelegate(EXT_Events.OnClickNormalShop));
        m_events.Add(E_ShopPayType.CARAT, new EventDelegate(EXT_Events.OnClickNormalShop));
        m_events.Add(E_ShopPayType.FRIENDSHIP_POINT, new EventDelegate(EXT_Events.OnClickNormalShop));
        m_events.Add(E_ShopPayType.EVENT_POINT, new EventDelegate(EXT_Events.OnClickNormalShop));
        m_events.Add(E_ShopPayType.INFINITY_POINT, new EventDelegate(EXT_Events.OnClickNormalShop));
        m_events.Add(E_ShopPayType.INAPP_WON, new EventDelegate(EXT_Events.OnClickPayCashShop));
        m_events.Add(E_ShopPayType.INAPP_DOLLAR, new EventDelegate(EXT_Events.OnClickPayCashShop));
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
    /// Activates only the scroll view and select icon at offset and hides the rest, so an offset
    /// outside the range hides every tab's content. EXT_TabSelectIcon must be at least as long as
    /// EXT_ProductScroll.
    /// </summary>
    public void SelectContentsTab(int offset)
    {
        for (int i = 0; i < EXT_ProductScroll.Length; i++)
        {
            if (offset == i)
            {
                EXT_ProductScroll[i].gameObject.SetActive(true);
                EXT_TabSelectIcon[i].SetActive(true);
                continue;
            }
            EXT_ProductScroll[i].gameObject.SetActive(false);
            EXT_TabSelectIcon[i].SetActive(false);
        }


    }
    public void Clear()
    {
        foreach (var obj in m_productList)
        {
            // Reparenting to this object takes the item out of its grid, so a later grid
            // Reposition no longer lays it out.
            obj.transform.parent = gameObject.transform;
            UIPool.Return(31, obj);
        }
        m_productList.Clear();
    }
    public void _Reposition(int tabIndex)
    {
        Reposition(tabIndex);
    }
    /// <summary>
    /// The scroll view is reset, then the grid re-lays out its children. Call this after creating
    /// items, because each new item is placed at the grid origin.
    /// </summary>
    public void Reposition(int tabIndex)
    {
        EXT_ProductScroll[tabIndex].ResetPosition();
        EXT_ProductGrid[tabIndex].Reposition();
    }
    public void _SetContentsTab(bool isEnable, int index, string nameText = "")
    {
        SetContentsTab(isEnable, index, nameText);
    }
    public void SetContentsTab(bool isEnable, int index, string nameText = "")
    {
        // An index past the tab labels is ignored, so no tab changes.
        if (index >= EXT_TabText.Length) return;

        EXT_TabText[index].text = nameText;
        EXT_Tab[index].gameObject.SetActive(isEnable);
    }
    public void _CreateGacha(int scrollIndex, GachaGroup data)
    {
        // The IntIndex holds the gacha GroupID, and the handler is picked by the gacha's pay type.
        GameObject obj = UIPool.Request(31);
        m_productList.Add(obj);
        IntIndex index = obj.GetComponent<IntIndex>();
        if (index == null)
            index = obj.AddComponent<IntIndex>();
        index.Index = data.GroupID;
        Product productScript = obj.GetComponent<Product>();
        productScript.SetProduct(data);
        productScript.SetButtonDelegate(m_gachaEvents[data.PriceType]);

        UIGrid parentGrid = EXT_ProductGrid[scrollIndex];
        // The cell width is overwritten on each item added, so the grid uses the width of the last
        // item placed in it.
        parentGrid.cellWidth = productScript.GetGridWidth();
        obj.transform.parent = parentGrid.transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
    }
    public void _CreateProduct(int scrollIndex, ShopProduct data)
    {
        // Hidden products are skipped before pooling, so they never enter m_productList.
        if (!data.ShowFlag) return;
        GameObject obj = UIPool.Request(31);
        m_productList.Add(obj);
        IntIndex index = obj.GetComponent<IntIndex>();
        if (index == null)
            index = obj.AddComponent<IntIndex>();
        // The IntIndex holds the product's table index, which LimitedEnd uses to look up the
        // purchase-limit group.
        index.Index = data.Index;
        Product productScript = obj.GetComponent<Product>();
        productScript.SetProduct(data);
        productScript.SetButtonDelegate(m_events[data.PriceType]);

        UIGrid parentGrid = EXT_ProductGrid[scrollIndex];
        parentGrid.cellWidth = productScript.GetGridWidth();
        obj.transform.parent = parentGrid.transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;

        // A product whose limit group is already exhausted is marked as ended as soon as it is
        // created.
        if (LogicMarket.IsLimited(data.LimitPurchaseGroup))
            productScript.LimitedEnd();
    }
}

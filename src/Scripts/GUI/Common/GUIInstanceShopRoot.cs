/*
 * Shows queued shop entries one at a time. Each NextShop call takes the front entry from the logic
 * object's list, replaces any displayed shop object with a fresh prefab instance and passes the
 * entry to it. Beginning opens the first entry only when nothing is displayed, and ending or
 * destroying removes the displayed shop.
 */
using System.Collections.Generic;

using Game.Table;

using UnityEngine;

public class GUIInstanceShopRoot : GameGUIIElement
{
    public GameObject EXT_ShopPrefab;
    public GameObject EXT_ShopBackground;

    private GameObject m_shopObject;

    private const int START_DEPTH = 8000;

    /// <summary>
    /// Entries removed through this property leave the logic object's own list.
    /// </summary>
    private List<ShopInstance> ShopList
    {
        get
        {
            LogicInstanceShopRoot logic = MyLoic as LogicInstanceShopRoot;
            return logic.ShopList;
        }
    }

    private void BeginShop()
    {
        if (m_shopObject != null)
        {
            return;
        }

        NextShop();
    }
    public bool NextShop()
    {
        if (ShopList.Count <= 0)
        {
            return false;
        }

        // Entries come off the front, so shops open in list order.
        ShopInstance shopInstance = ShopList[0];
        ShopList.RemoveAt(0);

        // Removing the old shop first keeps at most one displayed.
        if (m_shopObject != null)
        {
            Object.DestroyImmediate(m_shopObject);
            m_shopObject = null;
        }

        m_shopObject = (GameObject)Instantiate(EXT_ShopPrefab);
        Transform transRoot = m_shopObject.transform;
        transRoot.parent = MyTrans;
        transRoot.localScale = Vector3.one;
        transRoot.localPosition = Vector3.zero;


        GUIInstanceShop shop = m_shopObject.GetComponent<GUIInstanceShop>();
        shop.SetShop(shopInstance, START_DEPTH);
        return true;
    }

    /// <summary>
    /// When the queue is empty this returns false and leaves the current shop displayed.
    /// </summary>
    public bool CloseShop()
    {
        return NextShop();
    }

    public void ClearShop()
    {
        if (m_shopObject != null)
        {
            Object.DestroyImmediate(m_shopObject);
            m_shopObject = null;
        }
    }

    public override void OnBegin()
    {
        BeginShop();
    }

    public override void OnUpdate()
    {
    }

    public override void OnEnd()
    {
        ClearShop();
    }

    private void OnDestroy()
    {
        ClearShop();
    }
}

/*
 * Decides whether the instance shop popup may open and which entries it lists. CheckCondition
 * fills ShopList from the ShopInstance table according to ShopOpenType. It then drops entries
 * meant for another escalator grade, dismissed for today, or fully bought, and reports whether any
 * remain. PushInstanceShopRoot sets ShopOpenType before pushing the state. A daily dismissal is
 * kept in SaveData per shop index as the ticks of the next midnight.
 */
using Game;
using Game.Lobby;
using Game.Table;
using Game.User;
using Share;
using System;
using System.Collections.Generic;
using UnityEngine;

public class LogicInstanceShopRoot : GameLogicIElement
{
    /// <summary>
    /// Rebuilt by every CheckCondition call and exposed to the GUI through ShopList.
    /// </summary>
    private List<ShopInstance> m_shopList = new List<ShopInstance>();

    public enum OpenType
    { 
        Login,
        EnterShop,
    }

    public OpenType ShopOpenType { get; set; }

    public LogicInstanceShopRoot()
    {
        MyLogicState = LogicState.InstanceShopRoot;
        IsOverView = true;
    }

    public List<ShopInstance> ShopList
    {
        get { return m_shopList; }
    }

    /// <summary>
    /// 로직이 시작될때한번만 호출된다.
    /// </summary>
    public override void OnBegin()
    {
        GetGUIElement<GUIInstanceShopRoot>();        
    }

    /// <summary>
    /// OnBegin 호출후 Update 마다 한번씩 호출된다.
    /// </summary>
    public override void OnUpdate()
    {

    }

    /// <summary>
    /// 로직이 완료될때 한번호출된다.
    /// </summary>
    public override void OnEnd()
    {
        RemoveGUIElement();
    }

    public void CloseShop()
    {
        var guiElement = MyGUIElement as GUIInstanceShopRoot;
        // The GUI returns true when it handled the close itself; only otherwise is this logic
        // popped.
        if (true == guiElement.CloseShop())
        {
            return;
        }

        IManager<LogicManager>.Instance.PopGameLogic();
        
    }

    public override bool CheckCondition()
    {
        Information info = IManager<UserManager>.Instance.GetInformation();
        // Any tutorial step before the end keeps the shop closed.
        if (info.TutorialStep != Const_Tutorial.TUTORIAL_STEP.TUTORIAL_END)
        {
            return false;
        }

        m_shopList.Clear();

        // Compared with Priority. Example: grade 2 keeps only LoginEscalate entries with Priority
        // 3.
        int CurrentEscalate = info.CurEscalatorGrade + 1;

        switch (ShopOpenType)
        {
            case OpenType.Login:
                foreach (ShopInstance item in Game.Table.Manager.GetTable<ShopInstance>().Elements.Values)
                {
                    if (item.ShopType == ShopInstance.ShopInstantType.Login ||
                        item.ShopType == ShopInstance.ShopInstantType.LoginEscalate)
                    {
                        m_shopList.Add(item);
                    }
                }
                break;

            case OpenType.EnterShop:
                foreach (ShopInstance item in Game.Table.Manager.GetTable<ShopInstance>().Elements.Values)
                {
                    if (item.ShopType == ShopInstance.ShopInstantType.ShopEnter )
                    {
                        m_shopList.Add(item);
                    }
                }
                break;
            default:
                // An unknown open type never opens the shop.
                return false;               
        }

        if (m_shopList.Count <= 0)
        {
            return false;
        }

        // 조건 체크 
        m_shopList.RemoveAll(x => CheckShopCondition(x, CurrentEscalate));

        if (m_shopList.Count <= 0)
        { 
            return false;
        }

        return true;
    }

    const string DailyCloseString = "InstanceShopDailyClose{0}";
   
    /// <summary>
    /// Returns true when the entry should be removed from the list.
    /// </summary>
    private bool CheckShopCondition(ShopInstance shop, int CurrentEscalate)
    {
        //나선형 상점 작용
        if (shop.ShopType == ShopInstance.ShopInstantType.LoginEscalate)
        {
            if (shop.Priority != CurrentEscalate)
            {
                return true;
            }

        }        
       
        //오늘 그만 보기 설정되었는지  
            if (GetDailyClose(shop.Index)) 
            {
                return true;
            }

        //이미 구매한 상품인지
        if (IsLimited(shop))
        {
            return true;
        } 
        
        return false;
    }

    /// <summary>
    /// Missing key gives false. Otherwise the stored ticks stay in force until that moment passes;
    /// e.g. a close set at any time today lasts until tomorrow 00:00.
    /// </summary>
    public static bool GetDailyClose(int index)
    {
        string date = SaveData.Instance.GetString(string.Format(DailyCloseString, index), string.Empty);

        if (string.IsNullOrEmpty(date))
        {
            return false;
        }

        DateTime dt = new DateTime(long.Parse(date));
        if (dt < DateTime.Now)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// True only when every linked purchase with a nonzero limit group has that group in
    /// LimitiedPurchase. Example: indices [0, A in group 5, B in group 0] count only A, so buying
    /// group 5 gives true. With no limited entries it gives false.
    /// </summary>
    private static bool IsLimited(ShopInstance shop)
    {
        Information info = IManager<UserManager>.Instance.GetInformation();
        if(info.LimitiedPurchase == null || info.LimitiedPurchase.Count == 0 )
        {
            return false;
        }

        int count = 0;
        int totalCount = 0; 
        foreach (var item in shop.LayerPurchaseIndex)
        {
            if (item == 0) continue;
            CashPurchaseList data = Manager.Get<CashPurchaseList>(item);
            if (data.Data.LimitPurchaseGroup != 0)
            {
                ++totalCount;

                if (info.LimitiedPurchase.Contains(data.Data.LimitPurchaseGroup))
                {
                    ++count;
                }
            }
        }

        if (totalCount == 0)
        {
            return false;
        }

        return totalCount == count;
    }

    public static void SetDailyClose(int index)
    {
        // DateTime.Today is local midnight, so this is the start of tomorrow.
        DateTime nextDay = DateTime.Today.Add(TimeSpan.FromDays(1));
        SaveData.Instance.SetString(string.Format(DailyCloseString, index), nextDay.Ticks.ToString());
    }

    public static void PushInstanceShopRoot(OpenType type)
    {
        LogicInstanceShopRoot logic = LogicManager.Instance.Get2<LogicInstanceShopRoot>();
        logic.ShopOpenType = type;
        LogicManager.Instance.PushGameLogic<LogicInstanceShopRoot>(logic);
    }

}

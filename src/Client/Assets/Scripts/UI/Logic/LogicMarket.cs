/*
 * Runs the shop screen and its purchase flows. It picks the GUI for the shop type and builds a
 * Shop from the table rows of that type. It sends normal-shop and gacha purchase packets, and it
 * runs the cash purchase handshake between the Android purchase layer and the server. A list of
 * payload records, one per payload string, tracks each cash purchase through NOT_USE, PURCHASED
 * and USED, with HOLD and CANCEL arriving from the server list. The fields m_shopIndex,
 * m_googleProductID, m_payloadString and m_orderID carry the purchase in progress across the
 * asynchronous callbacks, and CashPurchaseLock shows a blocking overlay while a step is pending.
 */
using UnityEngine;
using System;
using Action = System.Action;
using System.Collections.Generic;
using Game;

using Share;
using Game.GUI;
using Game.Network;
using Game.Table;
using Manager = Game.Table.Manager;
using Game.User;
public class LogicMarket : GameLogicIElement
    {

        /// <summary>
        /// Element indexes passed to GetGUIElement; CashProcessBlock selects the blocking overlay
        /// that CashPurchaseLock shows and hides.
        /// </summary>
        enum UI_KIND
        {
            SHOP = 0,

            CashProcessBlock = 1,
        }






        public const int CONTENTS_TAB_MAX = 6;//탭 최대 개수

        /// <summary>
        /// Starts at -1 and is stored here so that OnBegin can apply the tab after the shop has
        /// been built.
        /// </summary>
        int m_currentTab = -1;


        const int MAX_RETRY = 3;

        /// <summary>
        /// Built in OnBegin and cleared in OnEnd. While it is set, OnBegin returns before
        /// rebuilding, so a repeated begin keeps the open shop and its tab.
        /// </summary>
        Shop m_selectShop;



        E_ShopType m_shopType;
        /// <summary>
        /// Switching to a different type resets the tab to 0, while setting the same type keeps the
        /// current tab. The getter is private, so outside code can only write the type.
        /// </summary>
        public E_ShopType ShopType { private get { return m_shopType; } set { if (m_shopType != value) { CurrentTab = 0; } m_shopType = value; } }







        GUICashProcessBlock m_cashprocessBlock;


        /// <summary>
        /// Write-only. It always stores the value and forwards it to the live shop when one exists;
        /// otherwise OnBegin applies the stored value once the shop exists.
        /// </summary>
        public int CurrentTab { set { m_currentTab = value; if (m_selectShop != null) { m_selectShop.SelectTab(value); } } }



        /// <summary>
        /// Sets the type before the tab, because a type change resets the tab to 0. For example,
        /// PushMarket(EXCHANGE_SHOP, 2) first resets the tab to 0 and then sets it to 2, so the
        /// caller's tab wins.
        /// </summary>
        public static void PushMarket(E_ShopType type, int tab = 0)
        {
            var logic = IManager<LogicManager>.Instance.Get2<LogicMarket>();
            logic.ShopType = type;
            logic.CurrentTab = tab;
            IManager<LogicManager>.Instance.PushGameLogic<LogicMarket>(logic);
        }


        public void CloseShop()
        {
            if (m_selectShop == null)
            {
                return;
            }

            m_selectShop.CloseShop();
        }


        public LogicMarket()
        {
            MyLogicState = LogicState.Market;
            IsOverView = true;
        }



        /// <summary>
        /// Chooses the GUI by shop type and checks for world-event products on the main shop only.
        /// An unlisted type logs an error and returns before the overlay is fetched or a shop is
        /// built.
        /// </summary>
        public override void OnBegin()
        {
            GUIMarketBase shopbase = null;
            if (ShopType == E_ShopType.MAINSHOP)
            {
                shopbase = GetGUIElement<GUIMarket>();
                UpdateWorldEvent();
            }
            else if (ShopType == E_ShopType.EXCHANGE_SHOP)
            {
                shopbase = GetGUIElement<GUIExchangeMarket>();
            }
            else
            {
                Debug.LogError("not designate type : " + ShopType);
                return;
            }

            m_cashprocessBlock = GetGUIElement<GUICashProcessBlock>((int)UI_KIND.CashProcessBlock);
            // The overlay starts hidden on each begin.
            m_cashprocessBlock.Hide();

            if (m_selectShop != null)
            {
                return;
            }

            m_selectShop = CreateShop(shopbase, ShopType);
            m_selectShop.OpenShop();
            m_selectShop.SelectTab(m_currentTab);
        }

        /// <summary>
        /// Runs only for the main shop, where it pushes the instance shop root with the EnterShop
        /// open type.
        /// </summary>
        public override void OnFirstBegin()
        {
            if (ShopType != E_ShopType.MAINSHOP)
                return;

            LogicInstanceShopRoot.PushInstanceShopRoot(LogicInstanceShopRoot.OpenType.EnterShop);
        }




        public override void OnUpdate()
        {
        }


        /// <summary>
        /// Dropping the shop here makes the next OnBegin build a fresh one from the tables.
        /// </summary>
        public override void OnEnd()
        {
            if (m_selectShop != null)
            {
                m_selectShop.ClearShop();
                m_selectShop = null;
            }

            RemoveGUIElement();
        }







        /// <summary>
        /// Scans every row of the Shop table and keeps the rows whose ShopType equals the requested
        /// type. It returns null when no row matches; otherwise it returns a new Shop that holds
        /// the GUI and the matching rows.
        /// </summary>
        private Shop CreateShop(GUIMarketBase marketbase, E_ShopType type)
        {
            var tableList = Game.Table.Manager.GetTable<Game.Table.Shop>().Elements;
            List<Game.Table.Shop> list = new List<Game.Table.Shop>();

            foreach (var item in tableList.Values)
            {
                var tabletype = item as Game.Table.Shop;
                if (tabletype.ShopType != type)
                {
                    continue;
                }
                list.Add(tabletype);
            }

            if (list.Count == 0)
            {
                return null;
            }

            Shop shop = new Shop();
            shop.SetShopData(marketbase, list);
            shop.ShopType = type;

            return shop;
        }





        /// <summary>
        /// Group 0 means the product has no limit. A nonzero group is limited only if it appears in
        /// the user's limited-purchase list. For example, group 3 with the list {3, 7} gives true,
        /// group 4 gives false, and an empty or null list always gives false.
        /// </summary>
        public static bool IsLimited(int limitedGroup)
        {
            var userInfo = IManager<UserManager>.Instance.GetInformation();
            if (userInfo.LimitiedPurchase == null || userInfo.LimitiedPurchase.Count == 0)
            {
                return false;
            }

            if (limitedGroup != 0 && userInfo.LimitiedPurchase.Contains(limitedGroup))
            {
                return true;
            }

            return false;
        }

        int m_shopIndex = 0;
        public int ShopIndex { get { return m_shopIndex; } }
        /// <summary>
        /// A limited product shows a confirm message and sends nothing. Otherwise the index is kept
        /// in m_shopIndex, the same field the cash flow uses, and the purchase packet is sent.
        /// </summary>
        public void RequestNormalShop(int index)
        {
            var data = Game.Table.Manager.Get<ShopProductList>(index);

            if (IsLimited(data.Data.LimitPurchaseGroup))
            {
                MessageBox.ShowConfirm(GameText.GetText(8000014));
                return;
            }
            m_shopIndex = index;

            Http.Instance.Send(new Share.Packet.CtoS.PurchaseNormalShop(m_shopIndex));
        }

        /// <summary>
        /// Only sends the request; EndGacha applies the cost locally.
        /// </summary>
        public void RequestGacha(int index)
        {
            Http.Instance.Send(new Share.Packet.CtoS.PurchaseGacha(index));
        }

        /// <summary>
        /// Deducts the price of the first GachaGroup row whose GroupID equals index from the
        /// matching currency in the local user info. For example, a CARAT price of 300 against 1000
        /// carats stores 700. Other pay types, or no matching row, leave the user info unchanged.
        /// </summary>
        public void EndGacha(int index)
        {
            var gachaGroupElements = Game.Table.Manager.GetTable<Game.Table.GachaGroup>().Elements;
            foreach (var i in gachaGroupElements)
            {
                var gachaGroup = (Game.Table.GachaGroup)i.Value;
                if (gachaGroup.GroupID == index)
                {
                    var userInfo = IManager<UserManager>.Instance.GetInformation();
                    switch (gachaGroup.PriceType)
                    {
                        case E_GachaPayType.CARAT:
                            userInfo.SetUserInfo(userInfo.Carat - gachaGroup.Price, Game.Lobby.E_InformationType.Carat);
                            break;
                        case E_GachaPayType.MONEY:
                            userInfo.SetUserInfo(userInfo.Money - gachaGroup.Price, Game.Lobby.E_InformationType.Money);
                            break;
                        case E_GachaPayType.FRIENDSHIP_POINT:
                            userInfo.SetUserInfo(userInfo.FriendPoint - gachaGroup.Price, Game.Lobby.E_InformationType.FriendPoint);
                            break;
                    }
                    return;
                }
            }
        }



        public void LockMarket(bool IsLock)
        {
            CashPurchaseLock = IsLock;
        }

        /// <summary>
        /// Looks at the products of one fixed shop row and enables the event shop on the main GUI
        /// if any of them has ShowFlag set. It stops at the first such product.
        /// </summary>
        private void UpdateWorldEvent()
        {
            const int MarketID = 5;//WorldTicket.csv 참고
            var shopTable = Manager.Get<Game.Table.Shop>(MarketID);
            if (shopTable != null)
            {
                var prodList = Shop.GetShopProductList(shopTable.ProductGroup);
                foreach (var item in prodList)
                {
                    if (item.ShowFlag == true)
                    {
                        GUIMarket guimarket = GetGUIElement<GUIMarket>() as GUIMarket;
                        if (guimarket)
                        {
                            guimarket.EnableEventShop();
                        }
                        break;
                    }
                }
            }
        }


        bool m_cashpurchaseLock;
        /// <summary>
        /// Always stores the flag. The overlay is only toggled once OnBegin has fetched it, so a
        /// lock set before then is kept but not shown.
        /// </summary>
        bool CashPurchaseLock
        {
            get
            {
                return m_cashpurchaseLock;
            }
            set
            {
                m_cashpurchaseLock = value;
                if (m_cashprocessBlock == null) { return; }
                if (m_cashpurchaseLock)
                {
                    m_cashprocessBlock.Show();
                }
                else
                {
                    m_cashprocessBlock.Hide();
                }
            }
        }
        /// <summary>
        /// Set by RequestInAppPurchase. EndPurchaseShop only checks whether it is null to decide
        /// whether to close the instance shop logic, then clears it.
        /// </summary>
        GameObject closeInstanceShop;

        string m_payloadString;
        string m_googleProductID;
        string m_orderID;

        /// <summary>
        /// Holds at most one record per payload string, because new records are only created
        /// through GetPayloadRetryData's find-or-create.
        /// </summary>
        List<PayloadRetryData> m_PayloadData = new List<PayloadRetryData>();



        /// <summary>
        /// A press while the lock is set is ignored, so a second purchase cannot start over a
        /// pending one. The limit check runs before locking, which leaves the market unlocked when
        /// a limited product is refused.
        /// </summary>
        public void RequestInAppPurchase(int index, GameObject closeShop = null)
        {
            if (CashPurchaseLock)
            {
                return;
            }

            m_shopIndex = index;
            closeInstanceShop = closeShop;

            var closeData = Manager.Get<CashPurchaseList>(m_shopIndex);
            if (IsLimited(closeData.Data.LimitPurchaseGroup))
            {
                MessageBox.ShowConfirm(GameText.GetText(8000014));
                return;
            }
            LockMarket(true);

            m_googleProductID = closeData.Data.GoogleProductID;

            // Ok is taken to mean an unconsumed item for this product is still on the device, so
            // its record decides the next step. CheckNoItem asks the server for a new payload, and
            // the lock stays on until the RecvPayload chain ends. Any other result only unlocks.
            Action<AndroidMgr.PurchaseError> FindFailAction = (errorMsg) =>
            {
                if (errorMsg == AndroidMgr.PurchaseError.Ok)
                {//아이템 이상 확인
                    CheckAlreadyPurchaseItem();
                    return;
                }
                else if (errorMsg == AndroidMgr.PurchaseError.CheckNoItem)
                {//아이템 이상 없음 
                    Http.Instance.Send(new Share.Packet.CtoS.RequestPayload(this.m_shopIndex));
                    return;
                }

                int errorcode = AndroidMgr.GetInstance().GetErrorNumber();

                LockMarket(false);
            };


            AndroidMgr.GetInstance().CheckProduct(m_googleProductID, string.Empty, FindFailAction);
        }

        /// <summary>
        /// Matches the payload on the device against the local records. With no record, or a record
        /// in USED, HOLD or CANCEL, the item is consumed and logged. NOT_USE resends the checkout,
        /// and PURCHASED resends the cash-shop request; both of these keep the lock on.
        /// </summary>
        void CheckAlreadyPurchaseItem()
        {
            var androidInstance = AndroidMgr.GetInstance();
            var payload = androidInstance.GetPayload();
            var paydata = FindPayloadRetryData(payload);

            if (paydata == null)
            {
                //최초 구매한 것이 맞지만 우리쪽 로직에서 자료구조가 만들어 지지 않았음 

                //결론 사이에 끼어드는 공격으로 판단 바로 소비 
                ConsumeItem(m_googleProductID, payload, () =>
                {
                    SendLogAndroid("Not Found payload Data");
                });

                LockMarket(false);
                return;
            }


            // The unlock after the switch runs right after a consume has started; ConsumeItem
            // unlocks again in its own callback.
            switch (paydata.Status)
            {
                case Share.Const_Shop.E_PayloadState.USED:
                    ConsumeItem(m_googleProductID, payload, () =>
                    {
                        SendLogAndroid("Already Const_Shop.E_PayloadState.USED");
                    });
                    break;
                case Share.Const_Shop.E_PayloadState.NOT_USE:
                    RequestPurchaseCheckOut();
                    return;
                case Share.Const_Shop.E_PayloadState.PURCHASED:
                    m_payloadString = androidInstance.GetPayload();
                    m_orderID = androidInstance.GetOrderID();
                    PurchaseCashShopAndConsume();
                    return;
                case Share.Const_Shop.E_PayloadState.HOLD:
                    ConsumeItem(m_googleProductID, payload, () =>
                    {
                        SendLogAndroid("State is Hold But reamain Item ");
                    });
                    break;
                case Share.Const_Shop.E_PayloadState.CANCEL:
                    ConsumeItem(m_googleProductID, payload, () =>
                    {
                        SendLogAndroid("State is Cancel But reamain Item ");
                    });
                    break;
            }

            LockMarket(false);
        }

        /// <summary>
        /// Whether consumption succeeds or fails, the callback runs resultOK and then unlocks the
        /// market. When resultOK is omitted, it only unlocks.
        /// </summary>
        void ConsumeItem(string productID, string payloadString, Action resultOK = null)
        {
            Action<AndroidMgr.PurchaseError> ConsumeAction = (errorMsg) =>
            {
                if (errorMsg == AndroidMgr.PurchaseError.Ok)
                {
                    if (resultOK != null)
                    {
                        resultOK();
                    }
                }
                else
                {//예외 상황 
                    if (resultOK != null)
                    {
                        resultOK();
                    }
                }
                LockMarket(false);
            };

            AndroidMgr.GetInstance().ConsumeProduct(productID, payloadString, ConsumeAction);
        }

        /// <summary>
        /// Records the payload as NOT_USE for the current shop index before the purchase starts, so
        /// CheckPurchaseProcessing can find an interrupted purchase later. Error number 7 is still
        /// taken to checkout; any other failure unlocks the market and sends a cancel for the
        /// payload.
        /// </summary>
        public void RecvPayload(string payload)
        {
            m_payloadString = payload;

            AddPlayLoad(m_shopIndex, m_payloadString);

            Action<AndroidMgr.PurchaseError> PurchaseAction = (errorMsg) =>
            {
                if (errorMsg == AndroidMgr.PurchaseError.Ok)
                {
                    RequestPurchaseCheckOut();
                    return;
                }
                else
                {
                    int errorcode = AndroidMgr.GetInstance().GetErrorNumber();
                    if (errorcode == 7)//BILLING_RESPONSE_RESULT_ITEM_ALREADY_OWNED http://developer.android.com/google/play/billing/billing_reference.html#billing_codes
                    {
                        SendLogAndroid(string.Format("BILLING_RESPONSE_RESULT_ITEM_ALREADY_OWNED\nErrorNumber{0}", AndroidMgr.GetInstance().GetErrorNumber()));
                        RequestPurchaseCheckOut();
                        return;
                    }
                    LockMarket(false);

                    var packet = new Share.Packet.CtoS.PurchaseCancel();
                    packet.PayLoad = m_payloadString;
                    Http.Instance.Send(packet);
                }
            };

            AndroidMgr.GetInstance().PurchaseProduct(m_googleProductID, m_payloadString, PurchaseAction);
        }

        /// <summary>
        /// Locks the market and writes the device's order id into the payload record before sending
        /// the receipt fields. The lock stays on here and is cleared later by EndPurchaseShop or by
        /// a ConsumeItem callback.
        /// </summary>
        public void RequestPurchaseCheckOut()
        {
            var androidInstance = AndroidMgr.GetInstance();

            LockMarket(true);
            m_payloadString = androidInstance.GetPayload();
            m_orderID = androidInstance.GetOrderID();

            SetPayloadOrderID(m_payloadString, m_orderID);
            Http.Instance.Send(new Share.Packet.CtoS.PurchaseCheckOut(androidInstance.GetOriginalJson(),
                androidInstance.GetBase64Signature(),
                androidInstance.GetOrderID(),
                androidInstance.GetPayload()));
        }






        public void ClearPlayloadList()
        {
            m_PayloadData.Clear();
        }

        /// <summary>
        /// Merges the server records into the local list, creating missing ones and overwriting the
        /// fields of existing ones. Local records absent from the server list are kept. It then
        /// resumes the first unfinished purchase.
        /// </summary>
        public void SetPayloadList(List<Share.Packet.StoC.PayloadData> payloadList)
        {
            foreach (var receivedata in payloadList)
            {
                UpdatePayload(receivedata);
            }

            CheckPurchaseProcessing();
        }

        /// <summary>
        /// The server status arrives as a number and is cast straight to the payload state enum.
        /// </summary>
        void UpdatePayload(Share.Packet.StoC.PayloadData data)
        {
            var paydata = GetPayloadRetryData(data.payload);
            paydata.shop_id = data.shop_id;
            paydata.Status = (Const_Shop.E_PayloadState)data.status;
            paydata.order_id = data.order_id;
        }





        PayloadRetryData FindPayloadRetryData(string payload)
        {
            return m_PayloadData.Find(a => a.payload == payload);
        }


        /// <summary>
        /// Find-or-create. A new record carries only its payload, and its other fields keep their
        /// defaults until the caller sets them.
        /// </summary>
        PayloadRetryData GetPayloadRetryData(string payload)
        {
            var paydata = FindPayloadRetryData(payload);

            if (paydata == null)
            {
                paydata = new PayloadRetryData();
                paydata.payload = payload;

                m_PayloadData.Add(paydata);
            }

            return paydata;
        }




        /// <summary>
        /// A duplicate payload is logged but not refused. The existing record is overwritten with
        /// the new shop index and reset to NOT_USE.
        /// </summary>
        public void AddPlayLoad(int shopIndex, string payload)
        {
            var paydata = FindPayloadRetryData(payload);

            if (paydata != null)
            {
                SendLog("Already Payload " + payload);
            }

            paydata = GetPayloadRetryData(payload);

            paydata.shop_id = shopIndex;
            paydata.payload = payload;
            paydata.Status = Const_Shop.E_PayloadState.NOT_USE;
        }

        /// <summary>
        /// Does nothing when no record has this payload; SetPayloadOrderID below follows the same
        /// rule.
        /// </summary>
        public void SetPayloadState(string payload, Const_Shop.E_PayloadState state)
        {
            var paydata = FindPayloadRetryData(payload);
            if (paydata != null)
            {
                paydata.Status = state;
            }
        }


        public void SetPayloadOrderID(string payload, string orderID)
        {
            var paydata = FindPayloadRetryData(payload);
            if (paydata != null)
            {
                paydata.order_id = orderID;
            }
        }

        /// <summary>
        /// Removes every record with this payload.
        /// </summary>
        public void RemovePayload(string payload)
        {
            m_PayloadData.RemoveAll(a => a.payload == payload);
        }





        /// <summary>
        /// Returns the first record, in list order, that is still NOT_USE or PURCHASED, or null
        /// when none is.
        /// </summary>
        PayloadRetryData GetUncompletePay()
        {
            for (int i = 0; i < m_PayloadData.Count; i++)
            {
                if (m_PayloadData[i].Status == Const_Shop.E_PayloadState.PURCHASED || m_PayloadData[i].Status == Const_Shop.E_PayloadState.NOT_USE)
                {
                    return m_PayloadData[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Resumes one unfinished record per call. For NOT_USE it restores the purchase fields from
        /// the record and checks the device: Ok unlocks and then checks out, which locks again;
        /// CheckNoItem cancels on the server and unlocks; any other result unlocks. For PURCHASED
        /// it resends the cash-shop request and stays locked. Every other case unlocks.
        /// </summary>
        public void CheckPurchaseProcessing()
        {
            LockMarket(true);
            var paydata = GetUncompletePay();
            if (paydata != null)
            {
                switch (paydata.Status)
                {
                    case Const_Shop.E_PayloadState.NOT_USE:
                        m_shopIndex = paydata.shop_id;
                        var noUse = Manager.Get<CashPurchaseList>(m_shopIndex);
                        m_googleProductID = noUse.Data.GoogleProductID;
                        m_orderID = paydata.order_id;
                        m_payloadString = paydata.payload;

                        Action<AndroidMgr.PurchaseError> FindOKAction = (errorMsg) =>
                        {
                            if (errorMsg == AndroidMgr.PurchaseError.Ok)
                            {
                                LockMarket(false);
                                RequestPurchaseCheckOut();
                                return;
                            }
                            else if (errorMsg == AndroidMgr.PurchaseError.CheckNoItem)
                            {
                                var packet = new Share.Packet.CtoS.PurchaseCancel();
                                packet.PayLoad = paydata.payload;
                                Http.Instance.Send(packet);
                                LockMarket(false);
                            }
                            else
                            {
                                int errorcode = AndroidMgr.GetInstance().GetErrorNumber();
                                LockMarket(false);
                            }
                        };


                        AndroidMgr.GetInstance().CheckProduct(m_googleProductID, string.Empty, FindOKAction);
                        break;
                    case Const_Shop.E_PayloadState.PURCHASED:
                        m_shopIndex = paydata.shop_id;
                        var PURCHASED = Manager.Get<CashPurchaseList>(m_shopIndex);
                        m_googleProductID = PURCHASED.Data.GoogleProductID;
                        m_orderID = paydata.order_id;
                        m_payloadString = paydata.payload;

                        PurchaseCashShopAndConsume();
                        break;
                    default:
                        LockMarket(false);
                        break;
                }
            }
            else
            {
                LockMarket(false);
            }
        }

        /// <summary>
        /// The record is marked PURCHASED before the send, so if no reply arrives, GetUncompletePay
        /// picks the record up on the next resume and the request is sent again.
        /// </summary>
        public void PurchaseCashShopAndConsume()
        {
            SetPayloadState(m_payloadString, Const_Shop.E_PayloadState.PURCHASED);
            Http.Instance.Send(new Share.Packet.CtoS.PurchaseCashShop(m_shopIndex, m_orderID, m_payloadString));
        }

        /// <summary>
        /// Keep the most recent tag and message given to SendLog, even when nothing was sent.
        /// </summary>
        public static string PayloadTagSend = string.Empty;
        public static string PayloadErrorSend = string.Empty;

        public static void SendLog(string payloadError, PayloadRetryData data)
        {
            SendLog(
                (string.Format("PayloadError:{0}\nPayload:{1}\nStatus:{2}\nShopID:{3}\nOrderID{4}",
                    payloadError,
                    data.payload,
                    data.Status,
                    data.shop_id,
                    data.order_id)));
        }

        /// <summary>
        /// Returns without logging when there is no Android instance.
        /// </summary>
        public static void SendLogAndroid(string payloadError)
        {
            var androidInstance = AndroidMgr.GetInstance();
            if (androidInstance == null) { return; }

            SendLog((string.Format("PayloadError:{0} \nAIPPayload:{1} \nAIPBase64:{2} \nAIPOriginalJson:{3} \nAIPOrderID:{4}",
                   payloadError,
                   androidInstance.GetPayload(),
                   androidInstance.GetBase64Signature(),
                   androidInstance.GetOriginalJson(),
                   androidInstance.GetOrderID())));
        }

        /// <summary>
        /// An empty tag becomes "PaymentError". The statics are always updated, but the log is only
        /// sent over HTTP while SceneManager.Instance exists.
        /// </summary>
        public static void SendLog(string payloadError, string payloadTag = "")
        {
            if (string.IsNullOrEmpty(payloadTag))
            {
                payloadTag = "PaymentError";
            }
            PayloadTagSend = payloadTag;
            PayloadErrorSend = payloadError;


            if (SceneManager.Instance != null)
            {
                Http.Instance.SendLog(payloadTag, payloadError);
            }
        }






        public void RequestHold()
        {
            var packet = new Share.Packet.CtoS.PurchaseHold();
            packet.PayLoad = m_payloadString;
            Http.Instance.Send(packet);
        }

        public void RemovePayload()
        {
            RemovePayload(m_payloadString);
        }

        /// <summary>
        /// The consume starts first, and its log is written only when its callback runs. The hold
        /// request and the record removal happen right away, while m_payloadString still names this
        /// purchase.
        /// </summary>
        public void PayloadError(string errorTag, string errorCode, bool IsHold = true)
        {
            ConsumeItem(m_googleProductID, m_payloadString, () =>
            {
                SendLog(string.Format("Error:{0}\nPayload:{1}\nOrderID:{2}",
                                      errorCode, m_payloadString, m_orderID), errorTag);
            });

            if (IsHold)
            {
                RequestHold();
            }


            RemovePayload();

        }






        /// <summary>
        /// Unlocks the market and, when an instance shop was opened for this purchase and is the
        /// current logic, closes it. A cash purchase is consumed, and its record is marked USED and
        /// then removed at once. The user info, mail and battle status are refreshed in one request
        /// group, and the limited-product list is added when the product has a limit group.
        /// </summary>
        public void EndPurchaseShop(int SuccedShopIndex, bool IsCash)
        {
            LockMarket(false);
            GUIMarketBase shopBase = MyGUIElement as GUIMarketBase;
            if (closeInstanceShop != null)
            {
                LogicInstanceShopRoot logic = IManager<LogicManager>.Instance.GetCurrentLogic() as LogicInstanceShopRoot;

                if (logic != null)
                {
                    logic.CloseShop();
                }
            }

            if (IsCash)
            {
                ConsumeItem(m_googleProductID, m_payloadString);
                SetPayloadState(m_payloadString, Share.Const_Shop.E_PayloadState.USED);
                RemovePayload(m_payloadString);
            }


            var request = new Game.Network.NetworkRequestGroup();

            request.AddRequest(new Share.Packet.CtoS.UserInfo());
            request.AddRequest(new Share.Packet.CtoS.MailList());
            request.AddRequest(new Share.Packet.CtoS.UserBattleStatus());

            if (IsCash)
            {
                var cashInfo = Manager.Get<CashPurchaseList>(SuccedShopIndex);

                if (cashInfo.Data.LimitPurchaseGroup != 0)
                {
                    request.AddRequest(new Share.Packet.CtoS.PurchasedLimitedProductList());
                    if (shopBase != null)
                    {
                        shopBase._LimitedEnd(cashInfo.Data.LimitPurchaseGroup);
                    }
                }
            }
            else
            {
                var proInfo = Manager.Get<ShopProductList>(SuccedShopIndex);
                if (proInfo.Data.LimitPurchaseGroup != 0)
                {
                    request.AddRequest(new Share.Packet.CtoS.PurchasedLimitedProductList());
                    if (shopBase != null)
                    {
                        shopBase._LimitedEnd(proInfo.Data.LimitPurchaseGroup);
                    }
                }
            }


            // Runs only when every request in the group succeeds. It shows the purchase message
            // with the product title, then refreshes the user info and the lobby's package reward
            // button.
            request.OnAllSuccess = () =>
            {
                var user_info = IManager<UserManager>.Instance.GetInformation();

                string itemName;

                if (IsCash)
                {
                    var cash_info = Manager.Get<CashPurchaseList>(SuccedShopIndex);
                    itemName = GameText.GetText(cash_info.Data.TitleStringIndex);
                }
                else
                {
                    var pro_info = Manager.Get<ShopProductList>(SuccedShopIndex);
                    itemName = GameText.GetText(pro_info.Data.TitleStringIndex);
                }



                Game.Lobby.LogicMainLobby lb_logic = IManager<LogicManager>.Instance.Get2<Game.Lobby.LogicMainLobby>();
                if (string.IsNullOrEmpty(itemName) == false)
                {
                    // Any exception from formatting or showing the message is swallowed, so the
                    // refresh steps below still run.
                    try
                    {
                        string msgContent = string.Format(GameText.GetText(8000011), itemName);
                        MessageBox.ShowConfirm(msgContent);
                    }
                    catch (System.Exception)
                    {
                    }
                }


                user_info.UpdateInformation();

                lb_logic.UpdatePackgeRewardBtn();
            };

            request.OnFinished = (n, nFailedCount) =>
            {
            };

            Http.Instance.Send(request);

            // Cleared as soon as the request is sent, without waiting for the reply.
            closeInstanceShop = null;
        }


    }

/*
 * Manages the lobby mail screen: it filters the user's stored mail into the current tab's list,
 * keeps the count label, the per-tab marks and the empty message on the GUIMail window in step,
 * and applies each received mail's reward to local user data. SetListView rebuilds the visible
 * list from the UserManager mail store whenever a tab is selected or a mail is received.
 * SetReceiveMailInfo removes the received mail, refreshes the tab and dispatches the reward by tab
 * category. The receive-all path is a per-frame loop in OnUpdate that sends one request at a time
 * and waits for SetPreCurIndex before sending the next.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Share;
using Game;
using GameMessage;
using fastJSON;
using TORROVEL;
using Game.Network;
using Game.User;
using Game.Table;
using Game.GUI;

namespace Game.Lobby
{
    public class LogicMail : GameLogicIElement
    {
        /// <summary>
        /// Holds only the mails of the selected tab that have not passed their delete time; it is
        /// cleared and refilled by SetListView.
        /// </summary>
        List<MailData> m_mailList = new List<MailData>();
        public List<MailData> CurrentMailList
        {
            get { return m_mailList; }
        }
        /// <summary>
        /// Set in OnBegin; every method that touches the window needs it, so none of them can run
        /// before OnBegin.
        /// </summary>
        private GUIMail m_uiMail;

        /// <summary>
        /// Keeps its value after OnEnd, so reopening the screen on the same instance returns to the
        /// last selected tab; it starts at 0.
        /// </summary>
        private int m_TabIndex;

        public LogicMail()
        {
            MyLogicState = LogicState.Mail;
            IsOverView = true;
        }
        
        /// <summary>
        /// Receive-all progress: how many requests have been sent so far.
        /// </summary>
        private int m_AllCurIndex;
        /// <summary>
        /// Fixed when receive-all starts; the loop stops when m_AllCurIndex reaches it.
        /// </summary>
        private int m_AllListCount;

        /// <summary>
        /// Acknowledged step; a new request is sent only when this equals m_AllCurIndex.
        /// </summary>
        private int m_PreAllCurIndex;

        public int GetAllCurIndex()
        {
            return m_AllCurIndex;
        }

        bool m_isAllReceive;
        public bool IsAllReceive()
        {
            return m_isAllReceive;
        }

        /// <summary>
        /// Runs one step of the receive-all loop per update while it is active.
        /// </summary>
        public override void OnUpdate()
        {
            if (m_isAllReceive == true)
            {
                AllReceiveFunc();
            }
        }

        /// <summary>
        /// Sends at most one receive request per call. After a send m_AllCurIndex runs ahead of
        /// m_PreAllCurIndex, so later calls return until SetPreCurIndex catches it up. Example with
        /// two mails: send at 0/0, current becomes 1; wait; SetPreCurIndex(1) allows the second
        /// send, current becomes 2; once acknowledged, 2 &gt;= 2 ends the loop. The gacha tab never
        /// takes part.
        /// </summary>
        public void AllReceiveFunc()
        {
            if (m_TabIndex == (int)E_MailType.MAILTYPE_GACHA)
                return;

            if (m_PreAllCurIndex != m_AllCurIndex)
                return;

            if (m_AllCurIndex >= m_AllListCount)
            {
                m_isAllReceive = false;
                SetListCount();
                return;
            }

            // Always names the mail at index 0, so the loop moves through the list only as
            // received mails are removed from it, for example by SetReceiveMailInfo.
            TORROVEL.SingleMonoBehaviour<Http>.Instance.Send(new Share.Packet.CtoS.MailReceive(CurrentMailList[0].MailID), true);

            m_AllCurIndex++;
            SetListCount();

        }

        public void SetPreCurIndex( int nindex )
        {
            m_PreAllCurIndex = nindex;
        }

        public void SendAllMailReceive()
        {
            // Resetting both indexes to the same value lets the first OnUpdate send right away.
            m_PreAllCurIndex = m_AllCurIndex = 0;
            m_isAllReceive = true;
            m_AllListCount = CurrentMailList.Count;
        }


        /// <summary>
        /// Adds value1 to the current friend points; the other parameters are not used.
        /// </summary>
        public void SetReceiveFriendShip( int type, long itemIndex, int value1, int value2 )
        {
            Information information = IManager<UserManager>.Instance.GetInformation();
            int point = information.FriendPoint + value1;

            information.SetUserInfo(point, E_InformationType.FriendPoint);
        }

        /// <summary>
        /// Adds value1 to the current carat total; the other parameters are not used.
        /// </summary>
        public void SetReceiveCash( int type, long itemIndex, int value1, int value2 )
        {
            Information information = IManager<UserManager>.Instance.GetInformation();
            int point = information.Carat + value1;
            
            information.SetUserInfo(point, E_InformationType.Carat);
        }

        public void SetReceiveStamina( int type, long itemIndex,
            int value1, int value2, System.DateTime updateTime, System.DateTime pvpUpdateTime )
        {
            // A DateTime of year 1, month 1, day 1 is the default value and is treated as "no
            // stamina data", so nothing changes.
            if (updateTime.Year == 1 && updateTime.Month == 1 && updateTime.Day == 1)
                return;

            Information information = IManager<UserManager>.Instance.GetInformation();
            
            DateTime now = new DateTime();

            // Stage stamina gets value1 added; PVP stamina below keeps its count and only takes
            // the new time.
            int staminaInfo = information.StaminaContainer.GetStaminaCount(Const_Stamina.E_StaminaType.STAGE_STAMINA) + value1;
            information.StaminaContainer.SetStamina(Const_Stamina.E_StaminaType.STAGE_STAMINA, updateTime, staminaInfo, ref now);

            // The stage update above is already applied when a default PVP time returns early
            // here.
            if (pvpUpdateTime.Year == 1 && pvpUpdateTime.Month == 1 && pvpUpdateTime.Day == 1)
                return;

            staminaInfo = information.StaminaContainer.GetStaminaCount(Const_Stamina.E_StaminaType.PVP_STAMINA);
            information.StaminaContainer.SetStamina(Const_Stamina.E_StaminaType.PVP_STAMINA, pvpUpdateTime, staminaInfo, ref now);
        }

        public void SetReceiveGacha( int type, long itemIndex, int value1, int value2 )
        {
            Game.User.Inventory inventory = IManager<UserManager>.Instance.GetInventory();
            // With no inventory nothing is applied, including the artifact and emblem cases that
            // do not use the inventory.
            if (inventory == null)
                return;
            if (type == (int)E_MailType.DIGITAMA_CASH_ITEM)
            {
                DraderexItem newData = DraderexItem.Generate(value1, value2, 0, 0, 0, 0);
                newData.ID = itemIndex;
                newData.Type = E_Type.DRADEREX;
                inventory.AddItem(newData);

                // Only the cash egg plays the hatch animation; the timer-point egg below is added
                // without it.
                GUIEggHatchAnimation animation = IManager<GUIManager>.Instance.GetGUIElement<GUIEggHatchAnimation>();
                animation.PlayOneHatchAnimation(value1, false, "Mail");
            }
            else
            if (type == (int)E_MailType.ARTIFACT_CASH_ITEM)
            {
                ArtifactList list = IManager<UserManager>.Instance.GetArtifactList();

                ArtifactInfo newInfo = new ArtifactInfo();
                newInfo.ArtifactID = value1;
                newInfo.ArtifactIndex = itemIndex;
                newInfo.ArtifactSlot = 0;
                newInfo.ArtifactValue = value2;
                newInfo.BatchIndex = 0;
                list.AddArtifact(newInfo);
            }
            if( type == (int)E_MailType.Emblem_CASH )
            {
               Game.Table.Emblem emblem = Game.Table.Manager.Get<Game.Table.Emblem>(value1);
               // Shows a confirmation built from text 137 with the emblem's name and value2, then
               // asks the server for fresh emblem info.
               Game.GUI.MessageBox.ShowOK( string.Format( GameText.GetText(137), GameText.GetText(emblem.NameStrIndex), value2 ) );
               TORROVEL.SingleMonoBehaviour<Http>.Instance.Send(new Share.Packet.CtoS.EmblemInfo(),true);   
            }
            if (type == (int)E_MailType.DIGITAMA_TAIMER_POINT_ITEM)
            {
                DraderexItem newData = DraderexItem.Generate(value1, value2, 0, 0, 0, 0);
                newData.ID = itemIndex;
                newData.Type = E_Type.DRADEREX;
                inventory.AddItem(newData);
            }
        }

        public void SetReceiveItem( int type, long itemIndex, int value1, int value2 )
        {
            // Only the egg branch checks this for null; the material branch uses it without a
            // check.
            Game.User.Inventory inventory = UserManager.Instance.Get<Game.User.Inventory>();
            // Types that map to the item tab but have no branch here change no local data.
            if (type == (int)E_MailType.MONEY)
            {
                Information information = IManager<UserManager>.Instance.GetInformation();
                int money = information.Money + value1;
                information.SetUserInfo(money, E_InformationType.Money);
            }
            else
            if (type == (int)E_MailType.INFINITY_POINT)
            {
                Information information = IManager<UserManager>.Instance.GetInformation();
                int point = information.InfinityPoint + value1;
                information.SetUserInfo(point, E_InformationType.InfinityPoint);
            }
            else
            if (type == (int)E_MailType.DIGITAMA_ITEM)
            {
                if (inventory == null)
                    return;
                DraderexItem data = DraderexItem.Generate(value1, value2, 0, 0, 0, 0);

                data.ID = itemIndex;
                data.Type = E_Type.DRADEREX;
                inventory.AddItem(data);
            }
            else
            if (type == (int)E_MailType.ARTIFACT_ITEM)
            {
                ArtifactList list = IManager<UserManager>.Instance.GetArtifactList();

                ArtifactInfo newInfo = new ArtifactInfo();
                newInfo.ArtifactID = value1;
                newInfo.ArtifactIndex = itemIndex;
                newInfo.ArtifactSlot = 0;
                newInfo.ArtifactValue = value2;
                newInfo.BatchIndex = 0;
                list.AddArtifact( newInfo );
            }
            else if ( type == (int)E_MailType.MATERIAL_ITEM)
            {
                Game.Table.Item item = Game.Table.Manager.Get<Game.Table.Item>(value1);

                // A material ID with no table row is skipped.
                if (item == null)
                    return;

                Game.User.Item data = new Game.User.Item();
                data.Type = Share.E_Type.MATERIAL;
                data.ID = itemIndex;
                data.Data = item;

                inventory.AddItem(data);
            }
            else if (type == (int)E_MailType.Emblem_Item)
            {
                Share.Packet.UserInfoEmblem emblem = new Share.Packet.UserInfoEmblem();
                TORROVEL.SingleMonoBehaviour<Http>.Instance.Send(new Share.Packet.CtoS.EmblemInfo(),true);  
            }
        }

        public void SetReceiveMailInfo(long deleteIndex, int type, long itemIndex, int value1, int value2,
            System.DateTime updateTime, System.DateTime pvpUpdateTime)
        {
            // Drops every entry with that MailID before the tab is rebuilt from the mail store.
            CurrentMailList.RemoveAll(x => x.MailID == deleteIndex);
            this.SetListView(m_TabIndex);
            switch( GetMailTabType(type) )
            {
                case E_MailType.MAILTYPE_FRIENDSHIP_POINT:
                    {
                        SetReceiveFriendShip( type, itemIndex, value1, value2 );
                    }
                    break;
                case E_MailType.MAILTYPE_CASH:
                    {
                        SetReceiveCash( type, itemIndex, value1, value2 );
                    }
                    break;
                case E_MailType.MAILTYPE_STAMINA:
                    {
                        SetReceiveStamina( type, itemIndex, value1, value2, updateTime, pvpUpdateTime );
                    }
                    break;
                case E_MailType.MAILTYPE_GACHA:
                    {
                        SetReceiveGacha( type, itemIndex, value1, value2 );
                    }
                    break;
                case E_MailType.MAILTYPE_ITEM:
                    {
                        SetReceiveItem( type, itemIndex, value1, value2 );
                    }
                    break;
            }
        }

        /// <summary>
        /// Clears all tab marks, then marks each tab that has at least one stored mail; delete
        /// times are not checked here, so expired mail still sets a mark.
        /// </summary>
        public void CheckExcMark()
        {
            m_uiMail.ResetExcList();
            
            Mail mail = IManager<UserManager>.Instance.GetMail();
            
            foreach (var mailItem in mail.MailList)
            {
                m_uiMail.ShowExcSprite((int)GetMailTabType(mailItem.Value.MailType));
            }
        }

        /// <summary>
        /// Maps a mail's specific type to the tab that lists it; an unknown type is logged and
        /// falls back to the friendship-point tab, so that mail appears there.
        /// </summary>
        public static E_MailType GetMailTabType(int type)
        {
            switch (type)
            {
                case (int)E_MailType.FRIENDSHIP_POINT:
                    return E_MailType.MAILTYPE_FRIENDSHIP_POINT;

                case (int)E_MailType.CASH:
                    return E_MailType.MAILTYPE_CASH;

                case (int)E_MailType.STAGE_STAMINA:
                case (int)E_MailType.PVP_STAMINA:
                    return E_MailType.MAILTYPE_STAMINA;

                case (int)E_MailType.DIGITAMA_CASH_ITEM:
                case (int)E_MailType.ARTIFACT_CASH_ITEM:
                case (int)E_MailType.Emblem_CASH:
                case (int)E_MailType.DIGITAMA_TAIMER_POINT_ITEM:
                    return E_MailType.MAILTYPE_GACHA;

                case (int)E_MailType.MONEY:
                case (int)E_MailType.SUBSCRIPTION_GIFT_ITEM_REWARD:
                case (int)E_MailType.INFINITY_POINT:
                case (int)E_MailType.DIGITAMA_ITEM:
                case (int)E_MailType.ARTIFACT_ITEM:
                case (int)E_MailType.MATERIAL_ITEM:
                case (int)E_MailType.Emblem_Item:
                    return E_MailType.MAILTYPE_ITEM;

                default:
                    Debug.LogError("not found mail type  : " + type);
                    return E_MailType.MAILTYPE_FRIENDSHIP_POINT;
            }
        }

        /// <summary>
        /// Order matters: marks are refreshed first, then the list is rebuilt, and only then are
        /// the count label, empty message and window list updated from it.
        /// </summary>
        public void SetListView( int nIndex )
        {
            CheckExcMark();
            CurrentMailList.Clear();

            Mail mail = IManager<UserManager>.Instance.GetMail();
            
            foreach (var mailItem in mail.MailList)
            {
                if (nIndex != (int)GetMailTabType(mailItem.Value.MailType))
                {
                    continue;
                }
                if (IsDeleteTime(mailItem.Value.DeleteTime))
                    continue;

                CurrentMailList.Add(mailItem.Value);
            }

            SetListCount();

            m_TabIndex = nIndex;

            SetEmptyMessage();

            m_uiMail.RefreshMailList();
        }

        private void SetListCount()
        {
            Mail mail = IManager<UserManager>.Instance.GetMail();

            // Shows "visible / total"; for example three mails in this tab out of ten stored gives
            // "3 / 10".
            string text = string.Format("{0} / {1}", CurrentMailList.Count, mail.MailCount);
            SetListCount( text );
        }

        public void SetListCount( string strCount )
        {
            m_uiMail.EXT_ListCount.text = strCount;
        }

        public void SelectMailTab( int nIndex )
        {
            m_uiMail.SelectMailTab( nIndex );

            SetListView( nIndex );
        }

        public void Hide()
        {
        }

        public override void OnBegin()
        {
            // Must come before SelectMailTab, which reaches the window through m_uiMail.
            m_uiMail = GetGUIElement<GUIMail>();

            SelectMailTab(m_TabIndex);
        }
        
        public override void OnEnd()
        {
            RemoveGUIElement();
        }

        /// <summary>
        /// True only within 30 days of the subscription registration and when at least one whole
        /// day has passed since the last reward. Example: reward at 23:00 yesterday and now 22:00
        /// today is 0 days, so false.
        /// </summary>
        public bool CheckSubscriptionRewardMail()
        {
            Information information = UserManager.Instance.GetInformation();
            if (DateTime.Now > information.SubscriptionRegistDate.AddDays(30))
            {
                return false;
            }

            if (0 >= (DateTime.Now - information.SubscriptionRewardDate).Days)
            {
                return false;
            }

            return true;
        }

        void SetEmptyMessage()
        {
            if (0 < CheckMailCount())
            {
                m_uiMail.SetEmptyMessage(false);
            }
            else
            {
                m_uiMail.SetEmptyMessage(true);
            }
        }

        public int CheckMailCount()
        {
            return CurrentMailList.Count;
        }

        /// <summary>
        /// A year-1 value means no delete time, so the mail never expires; otherwise it counts as
        /// expired once the time is in the past.
        /// </summary>
        private bool IsDeleteTime(DateTime deleteTime)
        {
            if(deleteTime.Year == 1)
            {
                return false;
            }

            TimeSpan time = deleteTime.Subtract(System.DateTime.Now);
            if (0.0 > time.TotalSeconds)
            {
                return true;
            }

            return false;
        }
    }
}

/*
 * Runs the main lobby screen. OnBegin fetches the lobby and information GUI elements and then, in
 * order, fills the lobby with the selected team's units, sets the daily package reward button and
 * its countdown, refreshes the mail marks and the world event layout, and shows or hides the scene
 * info depending on an egg hatch animation. While the logic is active, OnUpdate refreshes the
 * reward countdown every 10 seconds. The other public methods pass show, hide and update calls on
 * to the two GUI elements, drive a rolling notice label, open a stamina purchase prompt and build
 * reward display names.
 */
using Game;
using Game.Lobby;
using Game.Network;
using Game.Table;
using Game.User;
using Share;
using System;
using Action = System.Action;
using Team = Game.User.Team;
using Item = Game.Table.Item;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Game.Lobby
{
    public class LogicMainLobby : GameLogicIElement
    {
        private bool m_staminaResplenish = false;
        private int m_CurStageIndex = 0;   

        /// <summary>
        /// Fetched in OnBegin at index GUISTATE.MainLobby (0); most lobby methods return early
        /// while it is null.
        /// </summary>
        public GUIMainLobby m_uiMainLobby;                    //메인로비
        /// <summary>
        /// Fetched in OnBegin at index GUISTATE.Information (1). The info forwarding methods above
        /// StartRollingNotice call it without a null check, so they must only run after OnBegin;
        /// RefreshMailExcMark is the only caller that checks for null.
        /// </summary>
        private GUIInformation m_infomationGUI = null;

        /// <summary>
        /// Seconds of frame time gathered by OnUpdate, set back to 0 each time it reaches 10.
        /// </summary>
        private float mCurUpdateTime = 0.0f;

        /// <summary>
        /// 생성자
        /// </summary>
        public LogicMainLobby()
        {
            MyLogicState = LogicState.MainLobby;
            IsDefault = true;
        }

        /// <summary>
        /// 현재 스테이지 정보
        /// </summary>
        /// <returns></returns>
        public int GetCurStageIndex()
        {
            return m_CurStageIndex;
        }

        #region - User Information Section -

        /// <summary>
        /// 메인 정보창 보이기.
        /// </summary>
        public void ShowMainInfo()
        {
            m_infomationGUI.Show();
        }

        /// <summary>
        /// 메인 정보창 숨기기.
        /// </summary>
        public void HideMainInfo()
        {
            m_infomationGUI.Hide();
        }

        /// <summary>
        /// 보조 정보창 보이기.
        /// </summary>
        public void ShowSubInfo()
        {
            m_infomationGUI.ShowSubInfo();
        }

        /// <summary>
        /// 메인 정보창 보여주고 갱신하기.
        /// </summary>
        public void UpdateMainInfo()
        {
            m_infomationGUI.UpdateMainInfo();
        }

        /// <summary>
        /// 서브 정보창 갱신하기
        /// 위치  : 순서가 부적합하게 호출되는 부분에 대해서 비활성화
        /// </summary>
        public void UpdateSubInfo()
        { 
        }

        public void ShowSceneInfo(int nLogicState)
        {
            m_infomationGUI.ShowSceneInfo(nLogicState);
        }

        public void ShowSceneInfo(int nSceneString, int part)
        {
            m_infomationGUI.ShowSceneInfo(nSceneString, part);
        }

        /// <summary>
        /// 아이콘 상태변경
        /// 0:목표, 1:보상
        /// </summary>
        public void SetIconState(int nState, int nNum1, int nNum2)
        {
            m_infomationGUI.SetIconState(nState, nNum1, nNum2);
        }

        /// <summary>
        /// Rewinds the notice label's alpha tween, registers OnRollingMsgFinished as its finish
        /// callback and sets the first message from LogicRollingNoticePopUp, so that each time the
        /// tween finishes the next message is swapped in.
        /// </summary>
        public void StartRollingNotice()
        {
            //상단 스크롤 공지.
            TweenAlpha tween = m_infomationGUI.EXT_RollingMsg.GetComponent<TweenAlpha>();

            // When the label has no TweenAlpha, neither the callback nor the text is set.
            if (tween == null)
                return;

            tween.SetOnFinished(OnRollingMsgFinished);
            tween.enabled = true;
            tween.ResetToBeginning();

            LogicRollingNoticePopUp logic = LogicManager.Instance.Get2<LogicRollingNoticePopUp>();

            m_infomationGUI.EXT_RollingMsg.text = logic.GetStartRollingMsg();
        }

        public void OnRollingMsgFinished()
        {
            TweenAlpha tween = m_infomationGUI.EXT_RollingMsg.GetComponent<TweenAlpha>();

            if (tween == null)
                return;
             
            tween.ResetToBeginning();
            LogicRollingNoticePopUp logic = LogicManager.Instance.Get2<LogicRollingNoticePopUp>();

            m_infomationGUI.EXT_RollingMsg.text = logic.GetNextRollingMsg();
        }

        #endregion

        public void SetExcMark()
        {
            m_uiMainLobby.SetExcMark();
        }

        private enum GUISTATE
        {
            MainLobby,      // 0
            Information,    // 1
        }

        /// <summary>
        /// Sets the daily package button to state 0 when no reward is pending (DailyRewardIndex 0)
        /// or the current time from SynchronizationTime is past DailyRewardEndTime; otherwise it
        /// sets state 1 and fills the period label.
        /// </summary>
        public void UpdatePackgeRewardBtn()
        {
            if (m_uiMainLobby == null)
                return;

            Information info = this.UserManager.Get<Information>();
            if (info.DailyRewardIndex == 0)
            {
                m_uiMainLobby.ShowDailyRwardBtn(0);
                return;  //지급 받은수령품이 없다
            }

            DateTime curDate = SynchronizationTime.GetSysDate();

            //날짜가 지났다.
            if( curDate > info.DailyRewardEndTime)
            {//날짜가 지났다. none으로 만든다.
                 m_uiMainLobby.ShowDailyRwardBtn(0);
                return;
            }

            //기간 내에 수령품이 있다.
            m_uiMainLobby.ShowDailyRwardBtn(1);

           ProcessPackegeRewardResumeTime();
        }
        
        /// <summary>
        /// 로비에 유닛정보 삽입
        /// </summary>
        public void UpdateUnit()
        {
            // Takes the selected team of type TS_COMMON and rebuilds the five lobby slots, putting
            // the leader first and the other members after it in slot order.
            Team team = IManager<UserManager>.Instance.Get<Team>();

            if (team == null)
                return;

            TeamInformation ti = team.GetTeam(eTeamUseType.TS_COMMON, team.GetSelectTeamIndex(eTeamUseType.TS_COMMON));

            if (ti == null)
                return;

            if (m_uiMainLobby == null)
                return;

            m_uiMainLobby.AllHideUnitSlot();

            List<DraderexItem> aList = new List<DraderexItem>();
            for (int i = 0; i < ti.SlotInfo.Length; i++)
            {
                DraderexItem slot = ti.SlotInfo[i];

                aList.Add(slot);
            }


            // Example: with five slots and LeaderSlotIndex 2, slot 0 gets element 2 and slots 1 to
            // 4 get elements 0, 1, 3 and 4. ElementAt throws if SlotInfo holds fewer than five
            // entries.
            DraderexItem leaderSlot = ti.SlotInfo.ElementAt(ti.LeaderSlotIndex);

            m_uiMainLobby.AddUnitSlot(0, leaderSlot);

            aList.Remove(leaderSlot);

            int count = 0;
            for (int j = 1; j <= 4; j++)
            {
                DraderexItem slot = aList.ElementAt(count);
                m_uiMainLobby.AddUnitSlot(j, slot);
                ++count;
            }

            // Releases loaded assets that nothing references any more once the slots have been
            // rebuilt.
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// 메인 로비의 메뉴, 유닛 모두 감추기.
        /// </summary>
        public void AllHide()
        {
            if (m_uiMainLobby == null)
                return;

            m_uiMainLobby.AllHideUnitSlot();	            // 유닛 숨기기
            m_uiMainLobby.HideLobbyMenu();	                // 메뉴 숨기기
        }

        /// <summary>
        /// 메인 로비안에 유닛 정보 숨기기.
        /// </summary>
        public void UnitHide()
        {
            if (m_uiMainLobby == null)
                return;

            m_uiMainLobby.AllHideUnitSlot();	            // 유닛 숨기기
        }

        /// <summary>
        /// 메인 로비메뉴 보이기.
        /// </summary>
        public void AllShow()
        {
            if (m_uiMainLobby == null)
                return;

            m_uiMainLobby.AllShowUnitSlot();	            // 유닛 보이기
            m_uiMainLobby.ShowLobbyMenu();	                // 메뉴 보이기
        }

        /// <summary>
        /// 메인 로비안에 유닛정보 보이기.
        /// </summary>
        public void UnitShow()
        {
            if (m_uiMainLobby == null)
                return;

            RefreshMailExcMark();

            m_uiMainLobby.SetExcMark();
        }
        /// <summary>
        /// Builds a confirmation from text 8000010 with the maximum stage stamina and the price of
        /// shop product GameInt 36. When isAlert is true, text 8000009 goes on a line above it. OK
        /// runs the purchase action and Cancel does nothing.
        /// </summary>
        public void BuyStamina(bool isAlert, Action noDigiRuby = null)
        {
            //메시지 박스를 보인다
            
            LogicMarket market = LogicManager.Instance.Get2<LogicMarket>();
            
            Information info = IManager<UserManager>.Instance.Get<Information>();

            Action action = delegate()
            {
                // With fewer than 1 Carat and a noDigiRuby callback, only the callback runs. With
                // no callback, the shop request is still sent, for example at Carat 0 and
                // noDigiRuby null.
                if (info.Carat < 1)
                {
                    if (noDigiRuby != null)
                    {
                        noDigiRuby();
                        return;
                    }

                }

                market.RequestNormalShop(GameInt.GetInt(36));
            };


            ShopProductList pl = Manager.Get<ShopProductList>(GameInt.GetInt(36));
            int MaxSpamina_ExceptCostume = info.GetMaxStamina(Const_Stamina.E_StaminaType.STAGE_STAMINA); 
            string msg = string.Format(GameText.GetText(8000010), MaxSpamina_ExceptCostume, pl.Data.PriceValue);
            if (isAlert)
            {
                msg = string.Format("{0}\n{1}", GameText.GetText(8000009), msg);
            }
            Game.GUI.MessageBox.ShowOKCancel( msg, action, null, 70030, 70031, true, NGUIText.Alignment.Automatic);

        }
        #region IGameLogic Member

        /// <summary>
        /// 로직이 시작될때한번만 호출된다.
        /// </summary>
        public override void OnBegin()
        {
            // Both GUI elements must be fetched before the calls below, since UpdateMainInfo and
            // ShowSceneInfo use m_infomationGUI without a null check.
            m_uiMainLobby = GetGUIElement<GUIMainLobby>((int)GUISTATE.MainLobby); 
            m_infomationGUI = GetGUIElement<GUIInformation>((int)GUISTATE.Information);

            UpdateUnit();									    // 유닛 정보 갱신
            UpdatePackgeRewardBtn();                            // 이벤트 보상 갱신


            RefreshMailExcMark();
            UpdateMainInfo();								    // 메인로비의 정보 갱신
            UpdateWorldEvent();                                 // 월드 보스 레이아웃 갱신
            UnitShow();							                // 메인 로비의 정보 보이기
            
            // When no egg hatch element exists, or one exists but is not animating, the open
            // information window is notified with ShowSceneInfo(-1, 0); while it animates, the
            // main info is hidden. The calls go through the lobby instance that the logic manager
            // returns.
            GUIEggHatchAnimation guiEggHatchAnimation = IManager<GUIManager>.Instance.GetGUIElement<GUIEggHatchAnimation>();           
            LogicMainLobby logicMainLobby = IManager<LogicManager>.Instance.Get2<LogicMainLobby>();

            if (guiEggHatchAnimation != null && !guiEggHatchAnimation.IsAnimation)
                logicMainLobby.ShowSceneInfo(-1, 0);       // 활성화 되어있는 정보창에 알림.
            else if (guiEggHatchAnimation == null)
                logicMainLobby.ShowSceneInfo(-1, 0);       // 활성화 되어있는 정보창에 알림.
            else
                logicMainLobby.HideMainInfo();
        }

        private void RefreshMailExcMark()
        { 
            if(m_infomationGUI == null )
                    return;
                
            m_infomationGUI.RefreshMailExcMark();
        }

        /// <summary>
        /// canTime is the time left until the reward ends and nextDayTime is the time left until
        /// the next midnight. With no whole days left, the label counts down to midnight; otherwise
        /// it shows the number of days.
        /// </summary>
        public void ProcessPackegeRewardResumeTime()
        {
            if (m_uiMainLobby == null)
                return;

            Information info = this.UserManager.Get<Information>();

            DateTime curDate = SynchronizationTime.GetSysDate();

            TimeSpan canTime      = info.DailyRewardEndTime - curDate;
            TimeSpan nextDayTime = curDate.Date.AddDays(1) - curDate;
            string period = string.Empty;

            // TimeSpan.Days truncates toward zero, so an end time up to a day in the past also
            // reads 0 and shows the midnight countdown. Example: at 22:15:30 with the end 3 hours
            // ahead, nextDayTime is 1:44:30, so text 618 gets 1 and 44.
            if (0 == canTime.Days)
            {
                //1시간 이상이면
                //00:00:00 표기, 1시간 미만이면 00.00 표기
                string time = string.Empty;

                // Under one hour left, text 617 gets minutes and seconds, e.g. 0:12:05 gives 12
                // and 5; otherwise text 618 gets hours and minutes.
                if(nextDayTime.Hours <= 0)
                {
                    time = string.Format(GameText.GetText(617), nextDayTime.Minutes, nextDayTime.Seconds);
                }
                else
                {
                    time = string.Format(GameText.GetText(618), nextDayTime.Hours, nextDayTime.Minutes);
                }

                period = time;
            }
            else
            {
                period = string.Format(GameText.GetText(8000012), canTime.Days);   //남은시간 표기
            }

            m_uiMainLobby.EXT_PackgeItem_PeroidTime.text = period;


            //오늘 수령 기록이 없다.
            if (info.DailyRewardLastTime.Day != curDate.Day)
            {
                return;
            }


            // nextDayTime is always more than zero, so all three parts read zero only when less
            // than one second is left before midnight; the button then goes to state 0 if the end
            // time has already passed.
            if (nextDayTime.Hours <= 0 && nextDayTime.Minutes <= 0 && nextDayTime.Seconds <= 0)
            {
                //기간 만료시
                if (curDate > info.DailyRewardEndTime)
                {
                    m_uiMainLobby.ShowDailyRwardBtn(0);
                }

            }
        }


        /// <summary>
        /// Calls ShowWorldEvent once per WorldEventReward row and stops at the first open row, so
        /// the last call is true if any row is open and false when none is. An empty table makes no
        /// call at all.
        /// </summary>
        private void UpdateWorldEvent()
        {
            if (m_uiMainLobby == null)
                return;

            foreach (var item in Manager.GetTable<WorldEventReward>().Elements)
            {
                m_uiMainLobby.ShowWorldEvent( ((WorldEventReward)item.Value).IsOpen == 1 );
                if (((WorldEventReward)item.Value).IsOpen == 1)
                    break;
            }

            // Shop 5 turns the world event shop on when any of its products has ShowFlag set;
            // nothing here ever turns it off.
            Table.Shop shoplist = Manager.Get<Table.Shop>(5);

            if ( shoplist != null  )
            {
                List<ShopProduct> list = Shop.GetShopProductList(shoplist.ProductGroup);

                foreach (var item in list)
                {
                    if (item.ShowFlag)
                    {
                        m_uiMainLobby.ShowWorldEventShop(true);
                        break; 
                    }
                   
                }
            
            }

        }

        /// <summary>
        /// OnBegin 호출후 Update 마다 한번씩 호출된다.
        /// </summary>
        public override void OnUpdate()
        {
            // The timer is set back to 0 rather than reduced by 10, so overshoot past 10 seconds
            // is dropped. The countdown refreshes even when the button is in state 0.
            mCurUpdateTime += Time.deltaTime;
            //업데이트 10초에 한번

            if (mCurUpdateTime >= 10.0f)
            {
                ProcessPackegeRewardResumeTime();
                mCurUpdateTime = 0.0f;
            }
        }
        

        /// <summary>
        /// 로직이 완료될때 한번호출된다.
        /// </summary>
        public override void OnEnd()
        {
            RemoveGUIElement();
        }
        #endregion

        
        /// <summary>
        /// Maps a mail icon type to display text. Amount types pass Value into the text, the two
        /// gacha types ignore Value, and unit, artifact and favor item types look up the table row
        /// with id Value and wrap its name. The method returns false, leaving ItemName unchanged,
        /// for a missing row or an unlisted type.
        /// </summary>
        public bool GetRewardString(int DailyRewardCount, E_MailIconType type, int Value, ref string ItemName)
        {
            switch (type)
            {
                case E_MailIconType.MAILICONTYPE_GAMEMONEY:   //디지바이스
                    ItemName = GameText.GetText(102, Value);
                    break;
                case E_MailIconType.MAILICONTYPE_CASH:  //디지루비
                    ItemName = GameText.GetText(103, Value);
                    break;
                case E_MailIconType.MAILICONTYPE_FRIENDSHIP_POINT:  //우정포인트
                    ItemName = GameText.GetText(104, Value);
                    break;
                case E_MailIconType.MAILICONTYPE_STAMINA_PER:       //스태미나 비율
                    ItemName = GameText.GetText(122, Value);
                    break;
                case E_MailIconType.MAILICONTYPE_STAMINA_ADD:       //스태미나 수치
                    ItemName = GameText.GetText(123, Value);
                    break;
                case E_MailIconType.MAILICONTYPE_DRADEREX_GACHA:  //유닛뽑기 다이스
                    ItemName = GameText.GetText(117);
                    break;
                case E_MailIconType.MAILICONTYPE_ARTIFACT_GACHA: //아티팩트뽑기  다이스
                    ItemName = GameText.GetText(118);
                    break;
                case E_MailIconType.MAILICONTYPE_DRADEREX:
                    {

                        Unit Item = Manager.Get<Unit>(Value);
                        if (Item == null)
                        {
                            return false;
                        }

                        ItemName = GameText.GetText(119, GameText.GetText(Item.NameStringIndex));
                    }
                    break;
                case E_MailIconType.MAILICONTYPE_ARTIFACT:
                    {
                        Artifact artifactData = Manager.Get<Artifact>(Value);
                         if (artifactData == null)
                        {
                            return false;
                        }

                        ItemName = GameText.GetText(120, GameText.GetText(artifactData.NameID));
                    }
                    break;
                case E_MailIconType.MAILICONTYPE_FAVOR_ITEM:
                    {
                        Item Item = Manager.Get<Item>(Value);
                        if (Item == null)
                        {
                            return false;
                        }

                        ItemName = GameText.GetText(121, GameText.GetText(Item.NameStringIndex));
                    }
                    break;
                default:
                    return false;
            }

            return true;

        }

        /// <summary>
        /// Hides only the unit slots; unlike AllHide, the lobby menu stays as it is.
        /// </summary>
        public override void OnDefaultEnd()
        {
            UnitHide();
        }
    }
}

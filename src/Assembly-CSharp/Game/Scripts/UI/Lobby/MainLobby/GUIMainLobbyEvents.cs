/*
 * Routes main lobby button clicks to their screens. Most of them push a game logic onto the logic
 * manager or open the main shop at a given tab. The friends and daily package reward buttons only
 * send an HTTP request.
 */
using UnityEngine;
using TORROVEL;
using Game.User;
using Game.Table;
using Game;
using Game.GUI;
using Game.Scene;
using Game.Network;
using Game.Local;
using Share;
using Share.Packet.CtoS;

namespace Game.Lobby
{
    public class GUIMainLobbyEvent : MonoBehaviour
    {
        public void OnDGViceBtn()
        {
            LogicDigiVice.PushDigiVice(eTeamUseType.TS_COMMON);
        }

        public void OnMailBtn()
        {
            IManager<LogicManager>.Instance.PushGameLogic<LogicMail>(true);
        }

        // 친구 목록을 받으면 GUIInformation 이 친구 화면을 연다
        public void OnFriendBtn()
        {
            SingleMonoBehaviour<Http>.Instance.Send(new FriendGetList(), true, null);
        }

        public void OnOptionBtn()
        {
            IManager<LogicManager>.Instance.PushGameLogic<LogicGameOption>(true);
        }

        public void OnQuestBtn()
        {
        }

        public void OnAchBtn()
        {
            IManager<LogicManager>.Instance.PushGameLogic<LogicAchievement>(true);
        }
        
        public void OnGuideBtn()
        {
            IManager<LogicManager>.Instance.PushGameLogic<LogicCollectionBook>(true);
        }


        public void OnGetReqPakageItemReward()
        {
            SingleMonoBehaviour<Http>.Instance.Send(new PurchaseGetDailyReward(), true, null);
        }

        public void OnShopPakage()
        {
              LogicMarket.PushMarket(E_ShopType.MAINSHOP, 3);
        }

        public void OnShopBtn()
        {
            LogicMarket.PushMarket(E_ShopType.MAINSHOP, 0);
        }

        public void OnShopRuby()
        {
            // The tab for these three shop buttons comes from GameInt entries 37, 38 and 54, while
            // the other shop buttons pass fixed tab numbers.
            LogicMarket.PushMarket(E_ShopType.MAINSHOP, GameInt.GetInt(37));
        }

        public void OnShopGold()
        {
            LogicMarket.PushMarket(E_ShopType.MAINSHOP, GameInt.GetInt(38));
        }

        public void OnShopFriend()
        {
            LogicMarket.PushMarket(E_ShopType.MAINSHOP, GameInt.GetInt(54));
        }

        public void OnBackButton()
        {
            // Back presses are ignored while a scene is loading.
            if (Game.GUI.SceneLoading.IsSceneLoading() == true)
            {
                return;
            }

            // The back action is handed to whichever button PreviousButton reports, which is
            // called as if it had been clicked.
            var btnPrev = PreviousButton.GetPrevButton();
            btnPrev.CallButton();
        }

        public void OnGetStaminaItem()
        {
            var mainLobby = IManager<LogicManager>.Instance.Get<LogicMainLobby>();
            // BuyStamina receives false and a null callback from this button.
            mainLobby.BuyStamina(false, null);
        }

        public void OnBattleStartBtn()
        {
            IManager<LogicManager>.Instance.PushGameLogic<LogicSelectSpDunMain>(true);
        }

        public void OnADVStartBtn()
        {
            LogicCyberworld.PushCyberWorld(LogicCyberworld.ZoneType.CyberWorld);
        }

        public void OnEventRewardBtn()
        {
            IManager<LogicManager>.Instance.PushGameLogic<LogicEventShop>(true);
        }

        public void OnEventRewardShop()
        {
            LogicMarket.PushMarket(E_ShopType.MAINSHOP, 4);
        }

        public void OnServerEventBtn()
        {
            var gui = IManager<GUIManager>.Instance.GetGUIElement<GUIServerEventList>();
            gui.Show();
        }
    }
}

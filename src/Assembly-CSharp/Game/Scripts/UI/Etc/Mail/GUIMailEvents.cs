/*
 * Handles the mail screen's buttons: claiming one mail or all mails, closing the screen and
 * switching between five mail tabs. Each click is passed on to the mail logic, the logic manager
 * or an HTTP request.
 */
using UnityEngine;
using Share.Packet.CtoS;
using Game.User;
using Game.Network;
using Game.Scene;
using Game;
using Game.GUI;

namespace Game.Lobby
{
    public class GUIMailEvents : MonoBehaviour
    {
        // ============================================================
        // 버튼 호출
        // ============================================================
        public void OnReceive()
        {
            // The clicked button sits two levels below the mail row object, and that row's
            // LongIndex component holds the mail's index. If the prefab hierarchy changes, this
            // lookup breaks.
            var parent = UIButton.current.transform.parent.transform.parent.gameObject;
            var longIndex = parent.GetComponent<LongIndex>();

            var userManger = IManager<UserManager>.Instance;
            var mail = userManger.Get<Mail>();
            var mailData = mail.GetData(longIndex.Index);
            // Mail of type 41 opens the select-reward screen with its ItemValue1 instead of being
            // claimed directly. When no mail data is found for the index, the plain MailReceive
            // request is sent.
            if (mailData != null && mailData.MailType == 41)
            {
                LogicMailSelectReward.PushMailSelectReward(longIndex.Index, mailData.ItemValue1);
            }
            else
            {
                TORROVEL.SingleMonoBehaviour<Http>.Instance.Send(new MailReceive(longIndex.Index), true, null);
            }
        }

        public void OnAllReceive()
        {
            var mail = IManager<LogicManager>.Instance.Get2<LogicMail>();
            mail.SendAllMailReceive();
        }

        public void OnListClick()
        {

        }

        public void OnHide()
        {
            IManager<LogicManager>.Instance.PopGameLogic();
        }

        public void OnFriendShipPoint()
        {
            var logicMail = IManager<LogicManager>.Instance.Get2<LogicMail>();
            // The five tab buttons differ only in the tab number they pass to SelectMailTab, from
            // 0 to 4.
            logicMail.SelectMailTab(0);
        }

        public void OnCash()
        {
            var logicMail = IManager<LogicManager>.Instance.Get2<LogicMail>();
            logicMail.SelectMailTab(1);
        }

        public void OnStamina()
        {
            var logicMail = IManager<LogicManager>.Instance.Get2<LogicMail>();
            logicMail.SelectMailTab(2);
        }

        public void OnGacha()
        {
            var logicMail = IManager<LogicManager>.Instance.Get2<LogicMail>();
            logicMail.SelectMailTab(3);
        }

        public void OnItem()
        {
            var logicMail = IManager<LogicManager>.Instance.Get2<LogicMail>();
            logicMail.SelectMailTab(4);
        }
    }
}

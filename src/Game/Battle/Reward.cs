/*
 * Plays the reward sound and fills the single-reward result screen. It sets the item, enables the
 * retry and lobby buttons as asked and turns the next button off, then in one immediate step
 * enables clicks and shows the screen. Item holds one reward entry with its slot, type, value and
 * open flag.
 */
using Game.Thread;
using Debug = UnityEngine.Debug;
using Share;
using Game.Table;
using Manager = Game.Table.Manager;
using Game.SceneUtility;
using Game.User;
using Game.Lobby;
using UnityEngine;
using Game.GUI;
using Game.Sound;
// using Game.Item;  (no such namespace: one of that name would hide the Game.Table.Item class in every Game.* file)

namespace Game.Battle
{
    public class Reward : GameLogicIElement
    {
        /// <summary>
        /// One reward entry; isOpen starts false because the constructor leaves it unset.
        /// </summary>
        public class Item
        {
            public int rewardIndex;
            public Share.E_Type type;
            public int value;
            public int offset;
            public bool isOpen;

            public Item(int offset, int rewardIndex, Share.E_Type type, int value)
            {
                this.offset = offset;
                this.rewardIndex = rewardIndex;
                this.type = type;
                this.value = value;
            }
        }

        public const int REWARD_MAX = 3;

        public Reward()
        {
        }

        public override void OnBegin()
        {
           
        }

        public override void OnUpdate()
        {

        }
        public override void OnEnd()
        {
           
        }

        public void Show()
        {
            Player.Effect(Game.Sound.E_Type.INGAME_REWARD_SHOW);
        }

        public void ShowSingle(int rewardValue, Share.E_Type rewardType, bool canRetry
            , bool canLobby)
        {
            Player.Effect(Game.Sound.E_Type.INGAME_REWARD_SHOW);

            Information userInformation = UserManager.Get<Information>();
            GUIGameRewardSingle uiGameResult = GetGUIElement<GUIGameRewardSingle>();
            uiGameResult.SetRewardItem(rewardType, rewardValue);
            uiGameResult.SetRetryButtonEnable(canRetry);
            uiGameResult.SetLobbyButtonEnable(canLobby);
            uiGameResult.SetNextButtonEnable(false);

            // The step is built as an action but invoked right away, so the screen shows within
            // this call.
            System.Action nextStep = new System.Action(() =>
            {
                uiGameResult.SetNoneClickBox(false);

                // 모든 연출이 끝나면 버튼 활성화
                uiGameResult.Show();
            });
            nextStep();
        }
        /// <summary>
        /// Experience gained between two rank/exp points. Within one rank it is nextExp - exp;
        /// otherwise it is what was left to fill the current rank plus the exp reached in the next.
        /// For example, NeedExp 100, exp 70 and nextExp 20 give 30 + 20 = 50.
        /// </summary>
        int diffrenceEXP(int rank, int exp, int nextRank, int nextExp)
        {
            Table.UserGrowth curGrowth = Table.Manager.Get<Table.UserGrowth>(rank);
            Table.UserGrowth nextGrowth = Table.Manager.Get<Table.UserGrowth>(nextRank);
            if (curGrowth == nextGrowth)
            {
                return nextExp - exp;
            }
            return nextExp + (curGrowth.NeedExp - exp);
        }
    }
}

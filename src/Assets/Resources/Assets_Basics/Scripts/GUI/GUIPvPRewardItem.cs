/*
 * Draws one row of the PvP reward list: a reward description, a rank text and one of two
 * backgrounds, the top style when Count is 0 and the normal style otherwise. OnBegin moves it to
 * the world origin and hides it until it is shown.
 */
using UnityEngine;
using Game;
using Game.GUI;
using Game.Table;
using Game.User;

namespace Game.Lobby
{
    public class GUIPvPRewardItem : GameGUIIElement
    {
        public UILabel EXT_RewardDescLabel;
        public UILabel EXT_PvPRankLabel;
        public GameObject EXT_PvPRewardTop;
        public GameObject EXT_PvPReward;
        #region OnBegin
        public override void OnBegin()
        {
            this.gameObject.transform.position = Vector3.zero;
            Hide();
        }
        #endregion
        #region OnUpdate
        public override void OnUpdate()
        {
        }
        #endregion
        #region OnEnd       
        public override void OnEnd()
        {
        }
        #endregion
        #region OnShow
        public override void Show()
        {
            base.Show();
        }
        public void SetInfo(string RewardDesc, string RankStr, int Count)
        {
            if (EXT_RewardDescLabel)
            {
                EXT_RewardDescLabel.text = RewardDesc;
            }
            if (EXT_PvPRankLabel)
            {
                EXT_PvPRankLabel.text = RankStr;
            }


            // Both backgrounds are turned off before one is turned on, so a reused row never shows
            // both.
            EXT_PvPRewardTop.SetActive(false);
            EXT_PvPReward.SetActive(false);
            if (Count == 0)
            {
                EXT_PvPRewardTop.SetActive(true);
            }
            else
            {
                EXT_PvPReward.SetActive(true);
            }
        }
        #endregion
        #region OnHide
        public override void Hide()
        {
            base.Hide();
        }
        #endregion
    }
}

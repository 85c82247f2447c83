/*
 * Shows one trial stage in a scrolling list: its title, difficulty text, stamina cost, two reward
 * markers and a clear mark. SetTrialData stores the stage and calls RefreshStage. RefreshStage can
 * be called again to redraw from the stored stage, and it does nothing until a stage has been set.
 */
using System;
using UnityEngine;
using Game.Table;
using Game.GUI;


namespace Game.Lobby
{
    public class GUITrialStage : InfiniteObjectInfo
    {
        public UI2DSprite EXT_StageImage = null;
        public UILabel EXT_TitleName = null;
        public UILabel EXT_Description = null;
        public UILabel EXT_Clear = null;
        public UILabel EXT_Stamina = null;
        public GameObject EXT_Death_Bg = null;
        public GameObject EXT_Skill_Bg = null;
        public GameObject EXT_Death = null;
        public GameObject EXT_Skill = null;

        private Stage m_stageInfo;

        public void SetTrialData(Stage stageInfo)
        {
            m_stageInfo = stageInfo;
            RefreshStage();
        }

        public void RefreshStage()
        {
            if (m_stageInfo == null)
            {
                return;
            }

            EXT_TitleName.text = GameText.GetText(m_stageInfo.StringIndex);
            EXT_Description.text = GameText.GetText(m_stageInfo.GetDifficultStringIndex());

            EXT_StageImage.sprite2D = null;
            
            Game.User.Information user = IManager<UserManager>.Instance.Get<Game.User.Information>();
            int nStamina = m_stageInfo.Stamina;

            // The event rate is a percentage applied here for display, skipped when it is 100 or
            // the zone index is 999. Adding 99 rounds up, so a cost of 5 at rate 50 gives (250 +
            // 99) / 100 = 3.
            if (user.ServerEventTotal != null && user.ServerEventTotal.EventStaminaRate != 100 && m_stageInfo.ZoneIndex != 999)
            {
                //유저 정보가 이벤트 퍼센트가 적용된 값으로 들어오는게 아니라 셋팅된 정보를 보여줌.
                nStamina = (nStamina * user.ServerEventTotal.EventStaminaRate + 99) / 100;
            }

            EXT_Stamina.text = nStamina.ToString();            

            Game.User.Information userInfo = IManager<UserManager>.Instance.GetInformation ();

            // A zero reward id hides both the background and the mark. Otherwise the background
            // shows, and the mark reflects whether that reward was already cleared for this stage.
            if (m_stageInfo.Reward_1 == 0)
            {
                EXT_Death_Bg.SetActive(false);
                EXT_Death.SetActive(false);
            }
            else
            {
                EXT_Death_Bg.SetActive (true);
                EXT_Death.SetActive (userInfo.IsClearMapDeath(m_stageInfo.Index));
            }

            if (m_stageInfo.Reward_2 == 0)
            {
                EXT_Skill_Bg.SetActive(false);
                EXT_Skill.SetActive(false);
            }
            else
            {
                EXT_Skill_Bg.SetActive (true);
                EXT_Skill.SetActive (userInfo.IsClearMapSkill(m_stageInfo.Index));
            }



            // The stage index goes into an IntIndex on the same object, which is added only if
            // absent.
            IntIndex idx = GetComponent<IntIndex>();
            if (idx == null)
            {
                idx = gameObject.AddComponent<IntIndex>();
            }
            idx.Index = m_stageInfo.Index;

            Game.User.Information user2 = IManager<UserManager>.Instance.GetInformation();
            // The clear mark shows when the user's ClearMaps has the stage index as a key.
            bool bClear = user2.ClearMaps.ContainsKey(m_stageInfo.Index);
            EXT_Clear.gameObject.SetActive(bClear);
        }
    }
}

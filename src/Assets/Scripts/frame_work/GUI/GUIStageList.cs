/*
 * Shows one stage node as one of five state markers plus a row of stars. Each public setter picks
 * the marker and the star count together, so one call per refresh is enough.
 */
namespace Game.Lobby
{
    using UnityEngine;

    /// <summary>
    /// 스테이지 존 위의 스테이지 하나 : 이름, 상태(새 스테이지, 클리어, 보스, 잠김)와 별
    /// </summary>
    public class GUIStageList : MonoBehaviour
    {
        public UILabel EXT_NameLabel;
        public GameObject EXT_New;
        public GameObject EXT_Clear;
        public GameObject EXT_Boss;
        public GameObject EXT_BossClear;
        public GameObject EXT_Lock;
        public GameObject[] EXT_Stars;      // 클리어, 죽지 않음, 스킬 조건

        public UILabel NameLabel
        {
            get { return this.EXT_NameLabel; }
        }

        public void SetNewStage()
        {
            this.ShowState(this.EXT_New);
            this.SetStars(0);
        }

        /// <summary>
        /// A clear always earns one star, and each true flag adds one more. For example, isDeath
        /// true and isSkill false gives 2, so stars 0 and 1 light and any others go dark.
        /// </summary>
        public void SetStage(bool isDeath, bool isSkill)
        {
            this.ShowState(this.EXT_Clear);
            this.SetStars(1 + (isDeath ? 1 : 0) + (isSkill ? 1 : 0));
        }

        public void SetBossStage()
        {
            this.ShowState(this.EXT_Boss);
            this.SetStars(0);
        }

        public void SetBossClear()
        {
            this.ShowState(this.EXT_BossClear);
            this.SetStars(1);
        }

        public void SetLockStage()
        {
            this.ShowState(this.EXT_Lock);
            this.SetStars(0);
        }

        private void ShowState(GameObject state)
        {
            // The state objects are listed again on every call, so switching to one state also
            // hides whichever was shown before; null slots are skipped.
            GameObject[] states = new GameObject[] { this.EXT_New, this.EXT_Clear, this.EXT_Boss, this.EXT_BossClear, this.EXT_Lock };
            foreach (GameObject go in states)
            {
                if (go != null)
                    go.SetActive(go == state);
            }
        }

        private void SetStars(int count)
        {
            if (this.EXT_Stars == null)
                return;
            for (int i = 0; i < this.EXT_Stars.Length; ++i)
            {
                if (this.EXT_Stars[i] != null)
                    this.EXT_Stars[i].SetActive(i < count);
            }
        }
    }
}

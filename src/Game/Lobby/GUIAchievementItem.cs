/*
 * Shows one achievement row in a scrolling list. SetAchieveItem stores the achievement number and
 * links the data back to this row, then fills the icon, texts, count and progress bar, skipping
 * any widget left unassigned. GUIAchievementEvents reads Achindex from this row when it sends the
 * reward request.
 */
using UnityEngine;
using Game.User;
using Game.SceneUtility;

namespace Game.Lobby
{
    /// <summary>
    /// 업적 목록의 항목 하나 : 이름, 설명, 진행도, 달성 표시
    /// </summary>
    public class GUIAchievementItem : InfiniteObjectInfo
    {
        public UI2DSprite EXT_Icon;
        public UILabel EXT_Title;
        public UILabel EXT_Desc;
        public UILabel EXT_Count;
        public UIProgressBar EXT_Progress;
        public GameObject EXT_Complete;

        private int m_achIndex;

        /// <summary>
        /// 보여주고 있는 업적 번호
        /// </summary>
        public int Achindex { get { return m_achIndex; } }

        public void SetAchieveItem(AchievementData data)
        {
            m_achIndex = data.AchIndex;
            data.ItemComponent = this;

            if (EXT_Icon != null)
                EXT_Icon.sprite2D = IconResource.CreateIconSprite(data.TitlePath);
            if (EXT_Title != null)
                EXT_Title.text = data.Title;
            if (EXT_Desc != null)
                EXT_Desc.text = data.Desc;

            // The shown count is capped at the goal. With CurrentCount 12 and MaxCount 10 the
            // label reads 10/10 and the bar is full. A MaxCount of 0 leaves the bar at 0 instead
            // of dividing by zero.
            int current = Mathf.Min(data.CurrentCount, data.MaxCount);
            if (EXT_Count != null)
                EXT_Count.text = string.Format("{0}/{1}", current, data.MaxCount);
            if (EXT_Progress != null)
                EXT_Progress.value = data.MaxCount > 0 ? (float)current / data.MaxCount : 0f;
            if (EXT_Complete != null)
                EXT_Complete.SetActive(data.IsComplete == false && data.CurrentCount >= data.MaxCount);   // 달성, 보상 받기 전
        }
    }
}

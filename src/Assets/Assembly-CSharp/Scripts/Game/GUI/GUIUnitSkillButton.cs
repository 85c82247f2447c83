using UnityEngine;

namespace Game.Battle
{
    /// <summary>
    /// 스킬 패널의 스킬 슬롯 버튼 하나: 누구(ActorOffset)의 몇 번째 스킬(SkillIndex)인지와 그 표시
    /// </summary>
    public class GUIUnitSkillButton : MonoBehaviour
    {
        public UIButton EXT_Button;
        public UISprite EXT_Icon;
        public UILabel EXT_TurnText;        // 남은 대기 턴
        public UILabel EXT_ReserveText;     // 예약 순서

        public int ActorOffset { get; set; }
        public int SkillIndex { get; set; }
    }
}

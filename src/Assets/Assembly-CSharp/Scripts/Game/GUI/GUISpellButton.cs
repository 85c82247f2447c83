using UnityEngine;

namespace Game.Battle
{
    /// <summary>
    /// 스펠 창의 스펠 버튼 하나: 어느 스펠인지, 버튼, 레벨/남은 턴 글자, 아이콘
    /// </summary>
    public class GUISpellButton : MonoBehaviour
    {
        public E_SpellType EXT_SpellType;
        public UIButton EXT_SpellButton;
        public UILabel EXT_LevelText;
        public UILabel EXT_TurnText;
        public UISprite EXT_SpellSprite;
    }
}

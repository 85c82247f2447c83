using UnityEngine;

namespace Game.Battle
{
    /// <summary>
    /// 문자열 필드가 어떤 이름 목록(레이어 등)의 이름을 담는지 표시한다: 에디터는 그 목록에서 고르게 한다.
    /// </summary>
    public class StringToIDAttribute : PropertyAttribute
    {
        private readonly StringIDMask m_mask;

        public StringToIDAttribute(StringIDMask mask)
        {
            m_mask = mask;
        }

        public StringIDMask Mask
        {
            get { return m_mask; }
        }
    }
}

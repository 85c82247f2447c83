using System.Collections.Generic;
using E_Type = Game.Table.NickNameFilter.E_Type;

namespace TORROVEL
{
    /// <summary>
    /// 닉네임 금칙어 필터. NickNameFilter 테이블의 단어를 받아, 이름에 그 단어가 들어가면(PARTIAL) 또는 이름이 그 단어와 같으면(ALWAYS) 걸러낸다.
    /// 비교는 소문자로 한다.
    /// </summary>
    public class NickNameFilter
    {
        private HashSet<string> m_always = new HashSet<string>();
        private List<string> m_partial = new List<string>();

        /// <summary>
        /// 금칙어 하나를 등록한다.
        /// </summary>
        public void Parser(string data, E_Type type)
        {
            if (string.IsNullOrEmpty(data))
            {
                return;
            }

            string word = data.Trim().ToLower();
            if (word.Length == 0)
            {
                return;
            }

            if (type == E_Type.ALWAYS)
            {
                m_always.Add(word);
            }
            else if (m_partial.Contains(word) == false)
            {
                m_partial.Add(word);
            }
        }

        /// <summary>
        /// 금칙어에 걸리면 true.
        /// </summary>
        public bool IsFiltering(string nickName)
        {
            if (string.IsNullOrEmpty(nickName))
            {
                return false;
            }

            string name = nickName.ToLower();
            if (m_always.Contains(name))
            {
                return true;
            }

            for (int i = 0; i < m_partial.Count; i++)
            {
                if (name.Contains(m_partial[i]))
                {
                    return true;
                }
            }
            return false;
        }
    }
}

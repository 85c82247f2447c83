/*
 * Holds one reward's fields, which are set once in the constructor and exposed read-only, plus a
 * list of icon paths built from up to three strings.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game.User
{
    public class RewardItem
    {
        private int m_index;                            // 인덱스
        private Share.E_Type m_rewardType;              // 타입
        private E_RewardPopupType m_popupType;          // 팝업 타입

        private int m_rewardPage;

        private int m_value1;                           // value1
        private int m_value2;                           // value2

        private int m_nameStringIndex;                  // 이름

        private List<string> m_iconPathList = new List<string>();       // 아이콘 리스트 Add로 추가

        /// <summary>
        /// The second and third icon strings default to empty, so callers with one icon pass only
        /// the first.
        /// </summary>
        public RewardItem(int _index, Share.E_Type _type, E_RewardPopupType _popupType, int _value1, int _value2, int _nameStringIndex, int _rewardPage, int _iconCount, string _iconIndex1, string _iconIndex2 = "", string _iconIndex3 = "")
        {
            m_index = _index;
            m_rewardType = _type;
            m_popupType = _popupType;

            m_value1 = _value1;
            m_value2 = _value2;

            m_nameStringIndex = _nameStringIndex;

            m_rewardPage = _rewardPage;

            // Empty strings are skipped, so passing "a", "", "b" yields the list [a, b]. A null
            // argument would throw on Length.
            if (_iconIndex1.Length != 0)
                m_iconPathList.Add(_iconIndex1);
            if (_iconIndex2.Length != 0)
                m_iconPathList.Add(_iconIndex2);
            if (_iconIndex3.Length != 0)
                m_iconPathList.Add(_iconIndex3);
        }

        public int Index
        {
            get { return m_index; }
        }

        public Share.E_Type RewardType
        {
            get { return m_rewardType; }
        }

        public E_RewardPopupType PopupType
        {
            get { return m_popupType; }
        }

        public int RewardPage
        {
            get { return m_rewardPage; }
        }

        public int Value1
        {
            get { return m_value1; }
        }

        public int Value2
        {
            get { return m_value2; }
        }

        public int NameStringIndex
        {
            get { return m_nameStringIndex; }
        }

        /// <summary>
        /// Returns the stored list itself rather than a copy, so changes made through it alter this
        /// reward.
        /// </summary>
        public List<string> IconPathList
        {
            get { return m_iconPathList; }
        }
    }
}

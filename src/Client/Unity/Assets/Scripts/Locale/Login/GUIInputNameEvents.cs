/*
 * Checks a typed nickname on the client and, if it passes, asks the login manager to register it.
 * Start fills a word filter from every NickNameFilter table row, and the button handler
 * OnAddNickname depends on that filter. Each failed check writes a message into the current
 * GUIInputName screen and stops.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Game.Network;
using Game.Table;
using Share.Packet.CtoS;
using UnityEngine;


namespace Game.Login
{
    class GUIInputNameEvents : MonoBehaviour
    {
        public UIInput EXT_Input;
        public int EXT_InputErrorStringIndex;

        public string EXT_Pattern = "[^a-zA-Z0-9ㄱ-ㅎ가-힣]+";
        /// <summary>
        /// Restricted-word filter. It is empty until Start has fed it the table rows.
        /// </summary>
        TORROVEL.NickNameFilter m_filter = new TORROVEL.NickNameFilter();
        
        private void Start()
        {
            // Each table row gives its Data and Type to the filter parser, so the filter holds the
            // union of all rows.
            Action<NickNameFilter> work = (NickNameFilter nickname) =>
            {
                m_filter.Parser(nickname.Data, nickname.Type);
            };

            Manager.Foreach<NickNameFilter>(work);
        }

        /// <summary>
        /// Reads the label text rather than the input value. Nothing is sent unless every check in
        /// NicknameCheck passes.
        /// </summary>
        public void OnAddNickname()
        {
            var nickName = EXT_Input.label.text;
            if (NicknameCheck(nickName) == false)
                return;

            IManager<GameLoginManager>.Instance.SendAddNickName(nickName);
        }

        /// <summary>
        /// The checks run in a fixed order: allowed characters first, then the restricted-word
        /// filter, then the weighted length. Only the first failure is reported.
        /// </summary>
        bool NicknameCheck(string nickName)
        {
            
            var gui = IManager<LogicManager>.Instance.GetCurrentGUI() as GUIInputName;

            // Any character outside ASCII letters, digits and precomposed Hangul syllables rejects
            // the name.
            if (Regex.IsMatch(nickName, @"([^0-9a-zA-Z가-힣])+"))
            {
                gui.SetErrorMessage("특수 기호 및 제한단어는 입력하실 수 없습니다.");
                return false;
            }

            // The name is lowercased before the filter sees it, so mixed-case variants of a
            // restricted word are caught too.
            if(m_filter.IsFiltering(nickName.ToLower()))
            {
                gui.SetErrorMessage("특수 기호 및 제한단어는 입력하실 수 없습니다.");
                return false;
            }

            // Weighted length: a char below 255 counts 1 and any other counts 2. For example
            // "ab가나" = 1+1+2+2 = 6.
            int StringLengthen = 0;
            foreach ( Char c in nickName )
            { 
                if ( c < 255 ) 
                    StringLengthen += 1;
                else 
                    StringLengthen += 2;  
            }

            // Valid range is 4 to 16 weighted units. "abc" (3) fails, and nine Hangul syllables
            // (18) fail at the next check.
            if(StringLengthen < 4)
            {
                gui.SetErrorMessage("닉네임이 너무 짧습니다.");
                return false;
            }

            if(StringLengthen > 16)
            {
                gui.SetErrorMessage("닉네임이 너무 깁니다.");
                return false;
            }

            byte[] bytes = Encoding.Default.GetBytes(nickName);
            Log.Write("Matched StringLengthen=" + StringLengthen);
            Log.Write(Encoding.Default.GetString(bytes));
 
            return true; 
        }
    }
}

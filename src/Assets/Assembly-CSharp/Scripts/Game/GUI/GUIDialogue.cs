/*
 * Drives one dialogue balloon through the states NONE, EFFECT, NEXT and END. StartEffect shows the
 * balloon and restarts the typewriter, and the typewriter's finish moves EFFECT to NEXT. A tap
 * during EFFECT only speeds up typing through FastEffectState. A tap in NEXT moves to END and runs
 * the callback set by SetEndCallBack. Text, name and portrait are set separately and don't touch
 * the state.
 */
using System;
using UnityEngine;

namespace Game.Battle
{
    /// <summary>
    /// 장면 대화의 말풍선 하나: 이름, 대사(타자 효과), 말하는 유닛의 그림(왼쪽/오른쪽).
    /// 타자 효과가 끝나면 NEXT 상태로 누르기를 기다리고, 누르면 끝 콜백을 부른다.
    /// </summary>
    public class GUIDialogue : MonoBehaviour
    {
        public enum E_EffectState
        {
            NONE = 0,
            EFFECT,     // 글자가 찍히는 중
            NEXT,       // 다 찍힘: 누르면 다음으로
            END,
        }

        public TypewriterEffect EXT_TypeWriter;
        public UILabel EXT_Text;
        public UILabel EXT_Name;
        public UITexture[] EXT_UnitTexture = new UITexture[2];     // 0 = 왼쪽, 1 = 오른쪽

        private E_EffectState m_state = E_EffectState.NONE;
        private Action m_endCallBack = null;

        public E_EffectState State
        {
            get { return m_state; }
            set { m_state = value; }
        }

        public void SetEndCallBack(Action endCallBack)
        {
            m_endCallBack = endCallBack;
        }

        public void SetText(string text)
        {
            EXT_Text.text = text;
        }

        public void SetUnitName(string unitName)
        {
            EXT_Name.text = unitName;
        }

        public void SetUnitTexture(string unitTexture, int texturePosition)
        {
            for (int i = 0; i < EXT_UnitTexture.Length; ++i)
            {
                UITexture texture = EXT_UnitTexture[i];
                if (texture == null)
                    continue;

                // Only the slot at texturePosition is shown, and only when the texture name is not
                // empty. For example, position 1 shows the right portrait and hides the left one.
                // An empty name, or a position outside 0..1, hides both.
                bool isSpeaker = (i == texturePosition) && !string.IsNullOrEmpty(unitTexture);
                texture.gameObject.SetActive(isSpeaker);
                if (isSpeaker)
                    texture.mainTexture = IManager<AssetManager>.Instance.Load<Texture2D>(unitTexture);
            }
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        // 말풍선을 보이고 대사를 찍기 시작한다
        public void StartEffect()
        {
            Show();
            m_state = E_EffectState.EFFECT;
            // OnEndEffect only acts while the state is EFFECT, so a finish signal that arrives in
            // any other state leaves the state unchanged.
            EventDelegate.Add(EXT_TypeWriter.onFinished, OnEndEffect);
            EXT_TypeWriter.ResetToBeginning();
        }

        // 찍는 중에 누름: 빠르게 찍는다
        public void FastEffectState(int charsPerSecond, float fadeInTime)
        {
            if (m_state != E_EffectState.EFFECT)
                return;

            EXT_TypeWriter.charsPerSecond = charsPerSecond;
            EXT_TypeWriter.fadeInTime = fadeInTime;
        }

        // 다 찍힌 뒤 누름: 이 대사를 끝낸다
        public void SkipState()
        {
            if (m_state != E_EffectState.NEXT)
                return;

            // END is set before the callback runs, so a second tap is ignored even if the callback
            // starts no new line.
            m_state = E_EffectState.END;
            if (m_endCallBack != null)
                m_endCallBack();
        }

        private void OnEndEffect()
        {
            if (m_state == E_EffectState.EFFECT)
                m_state = E_EffectState.NEXT;
        }
    }
}

/*
 * Plays a typewriter text effect for a tutorial dialogue. When every effect has finished, it hides
 * the dialogue and runs the caller's end callback.
 */
using System;

using UnityEngine;

namespace Game.Lobby
{
    public class GUIContentsTutorialDialogue : GameGUIIElement
    {
        public GUI.Typewriter EXT_TypeWirterEffect = null;

        private Action m_endProc = null;

        public void Begin(int dialogueIndex, Action endProc)
        {
            GUI.Typewriter tw = EXT_TypeWirterEffect;
            // m_endProc is stored before Play, so the completion handler finds it even if the
            // effect ends at once.
            tw.AllEndEffectCallBack = EndTypeWirter;

            gameObject.transform.localPosition = Vector3.zero;
            gameObject.transform.localScale = Vector3.one;

            m_endProc = endProc;

            tw.Play();
        }

        private void EndTypeWirter()
        {
            gameObject.SetActive(false);

            if (null != m_endProc)
            {
                m_endProc();
            }
        }

        public override void OnBegin()
        {
        }

        public override void OnUpdate()
        {
        }

        public override void OnEnd()
        {
        }
    }
}

/*
 * Runs a tutorial wave intro. Begin stores the end callback, resets the transform, and asks
 * GUIBlackScreen to fade out with a callback that starts the typewriter, then fade in. When the
 * typing finishes, the handler wired in OnBegin plays the end animation through AnimationEnd. When
 * that animation completes, the object is deactivated and the stored callback runs.
 */
namespace Game.Battle
{
    using Game.GUI;
    using TORROVEL;
    using System;
    using UnityEngine;

    public class GUITutorialStartWave : GameGUIIElement
    {
        public Typewriter EXT_TypeWirterEffect;
        public GameObject EXT_AnimationObj;
        private Action m_endProc;
        private AnimationEnd m_animationEnd;
        private string m_animationName = string.Empty;

        public void Begin(Action endProc)
        {
            this.m_endProc = endProc;
            base.gameObject.transform.localPosition = Vector3.zero;
            base.gameObject.transform.localScale = Vector3.one;
            Action action = () => {
                this.EXT_TypeWirterEffect.Play();
                return;
            };
            GUIBlackScreen guiElement = IManager<GUIManager>.Instance.GetGUIElement<GUIBlackScreen>();
            // Typing only starts when the fade-out calls back. How the FadeIn call right after it
            // is sequenced is up to GUIBlackScreen.
            guiElement.FadeOut(action);
            guiElement.FadeIn(null);
        }

        public override void OnBegin()
        {
            this.EXT_TypeWirterEffect.AllEndEffectCallBack = new Action(this.EndTypeWirter);
            Game.Table.SceneDialogue dataByTableKey = Game.Table.Manager.Get<Game.Table.SceneDialogue>(0x3e8);
            this.m_animationEnd = this.EXT_AnimationObj.AddComponent<AnimationEnd>();
            Animation component = this.EXT_AnimationObj.GetComponent<Animation>();
            // Component.name returns the GameObject's name. EndTypeWirter later passes that name
            // to AnimationEnd.Play.
            this.m_animationName = component.name;
        }

        public override void OnUpdate()
        {
        }

        public override void OnEnd()
        {
        }

        private void EndTypeWirter()
        {
            // When m_endProc is null the object stays active. Deactivation and the callback only
            // happen together.
            Action<GameObject> endCallBack = delegate (GameObject obj) {
                if (this.m_endProc != null)
                {
                    this.gameObject.SetActive(false);
                    this.m_endProc();
                }
            };
            this.m_animationEnd.Play(this.m_animationName, endCallBack);
        }
    }
}

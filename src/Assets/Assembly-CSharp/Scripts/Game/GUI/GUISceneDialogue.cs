/*
 * Keeps a stack of dialogue entries as children of a scroll view. AddDialogue clones the
 * EXT_Dialogue template, fills in its text, portrait and speaker name, parents it under the scroll
 * view and leaves it hidden. Later calls find an entry by its child position. StartDialogue starts
 * its typewriter, ChangeDialogueState either skips a finished line or speeds up the typing, and
 * EndDialogue hides the entry and puts back the typewriter settings that OnBegin read from the
 * template. AllClear removes every entry.
 */
namespace Game.Battle
{
    using Game.GUI;
    using System;
    using UnityEngine;

    public class GUISceneDialogue : GameGUIIElement
    {
        public const int POOL_ID = 0;
        /// <summary>
        /// Typing rate passed to FastEffectState when the player hurries a line that is still being
        /// typed.
        /// </summary>
        private const int ChangeCharsPerSecond = 500;
        public GameObject EXT_Dialogue;
        public UIScrollView EXT_ScrollView;
        /// <summary>
        /// Default typewriter rate and fade-in time, read from the template in OnBegin. Restore
        /// writes them back so that a line which was sped up does not keep the fast rate when the
        /// entry is reused.
        /// </summary>
        private int m_defalutCharsPerSecond;
        private float m_defaulteffectFadeInTime;

        public GUISceneDialogue()
        {
            base.InitLayer = true;
            base.TopUIParents = true;
        }

        public override void Show()
        {
            base.Show();
        }

        public override void Hide()
        {
            base.Hide();
        }

        /// <summary>
        /// Returns false when no child exists at that index, so the caller can tell that nothing
        /// was started.
        /// </summary>
        public bool StartDialogue(int index)
        {
            GUIDialogue uI = Find(index);
            if (null == uI)
            {
                return false;
            }

            uI.StartEffect();
            return true;
        }

        public void EndDialogue(int index)
        {
            GUIDialogue uI = Find(index);
            if (null == uI)
            {
                return;
            }

            uI.Hide();
            Restore(uI);
        }

        /// <summary>
        /// An entry in the NEXT state is advanced with SkipState. An entry in any other state has
        /// its typing accelerated with FastEffectState(500, 0f). A missing index is ignored.
        /// </summary>
        public void ChangeDialogueState(int index)
        {
            GUIDialogue uI = Find(index);
            if (null == uI)
            {
                return;
            }

            if (uI.State == GUIDialogue.E_EffectState.NEXT)
            {
                uI.SkipState();
            }
            else
            {
                uI.FastEffectState(ChangeCharsPerSecond, 0f);
            }
        }

        /// <summary>
        /// The index is a child position under the scroll view. Reparenting in AddDialogue appends
        /// each new entry as the last child, so indices follow the order of the AddDialogue calls.
        /// An index at or beyond childCount returns null, and a negative index makes GetChild
        /// throw.
        /// </summary>
        private GUIDialogue Find(int index)
        {
            if (this.EXT_ScrollView.transform.childCount <= index)
            {
                return null;
            }

            Transform child = this.EXT_ScrollView.transform.GetChild(index);
            return child.gameObject.GetComponent<GUIDialogue>();
        }

        /// <summary>
        /// The new entry starts in the NONE state and stays hidden until it is shown elsewhere. Its
        /// local position is copied from the template, so every entry starts at the template's spot
        /// inside the scroll view.
        /// </summary>
        public void AddDialogue(int index, string text, string name, float waitTime, string unitTexture, int texturePosition, Action endCallBack)
        {
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(this.EXT_Dialogue);
            GUIDialogue component = go.GetComponent<GUIDialogue>();
            component.State = GUIDialogue.E_EffectState.NONE;
            component.SetEndCallBack(endCallBack);
            component.SetText(text);
            component.SetUnitTexture(unitTexture, texturePosition);
            component.SetUnitName(name);
            component.EXT_TypeWriter.scrollView = EXT_ScrollView;
            component.EXT_TypeWriter.delayOnPeriod = 0f;
            component.transform.parent = this.EXT_ScrollView.transform;
            component.transform.localPosition = this.EXT_Dialogue.transform.localPosition;
            component.transform.localScale = Vector2.one;
            component.Hide();
        }

        /// <summary>
        /// Destroy only takes effect at the end of the frame. DetachChildren empties the transform
        /// at once, so childCount is 0 and Find returns null straight away.
        /// </summary>
        public void AllClear()
        {
            Transform transform = this.EXT_ScrollView.transform;
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                UnityEngine.Object.Destroy(child.gameObject);
            }
            transform.DetachChildren();
        }

        /// <summary>
        /// Clearing onFinished drops any listeners added while the entry played, so they cannot
        /// fire again if the entry is reused.
        /// </summary>
        private void Restore(GUIDialogue uiDialogue)
        {
            uiDialogue.EXT_TypeWriter.onFinished.Clear();
            uiDialogue.EXT_TypeWriter.charsPerSecond = this.m_defalutCharsPerSecond;
            uiDialogue.EXT_TypeWriter.fadeInTime = this.m_defaulteffectFadeInTime;
            uiDialogue.State = GUIDialogue.E_EffectState.NONE;
        }

        /// <summary>
        /// Must run before the first EndDialogue; otherwise Restore writes the fields' zero
        /// defaults into the typewriter.
        /// </summary>
        public override void OnBegin()
        {
            GUIDialogue component = this.EXT_Dialogue.GetComponent<GUIDialogue>();
            this.m_defalutCharsPerSecond = component.EXT_TypeWriter.charsPerSecond;
            this.m_defaulteffectFadeInTime = component.EXT_TypeWriter.fadeInTime;
        }

        public override void OnUpdate()
        {
        }

        public override void OnEnd()
        {
        }
    }
}

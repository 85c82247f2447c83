/*
 * Wraps the legacy Unity Animation component that sits on this element's own GameObject. OnBegin
 * caches that component and hides the object. Callers then show or hide the element, play its
 * default clip, seek within the clip, or read the clip's length. The seek and length calls look up
 * the AnimationState by the default clip's name, so both need OnBegin to have run first.
 */
namespace Game.Battle
{
    using Game.Table;
    using UnityEngine;

    public class GUISkillAction : GameGUIIElement
    {
        public UI2DSprite EXT_Sprite;
        public UI2DSprite EXT_PropertySprite;
        public Texture2D[] EXT_BackgroundTexture;
        public UILabel EXT_LabelUnitName;
        private UnityEngine.Animation m_animation;

        public void UpdatePanel(Actor actor)
        {
            this.UpdateTitleLabel(actor);
        }

        private void UpdateTitleLabel(Actor actor)
        {
            Skill element = actor.GetElement<Skill>();
        }

        public UnityEngine.Animation Animation
        {
            get
            {
                return this.m_animation;
            }
        }

        public void Activate()
        {
            base.gameObject.SetActive(true);
        }


        public void Deactivate()
        {
            base.gameObject.SetActive(false);
        }

        public void Play()
        {
            this.m_animation.Play();
        }

        /// <summary>
        /// The time is normalized, so 0 is the start of the default clip and 1 is its end. For
        /// example, 0.5 jumps to the middle whatever the clip's length in seconds.
        /// </summary>
        public void SetAnimationOffset(float time)
        {
            UnityEngine.AnimationState state = this.m_animation[this.m_animation.clip.name];
            state.normalizedTime = time;
        }

        /// <summary>
        /// Returns the length in seconds that the default clip's AnimationState reports, not a
        /// normalized value.
        /// </summary>
        public float GetAnimationLength()
        {
            UnityEngine.AnimationState state = this.m_animation[this.m_animation.clip.name];
            return state.length;
        }

        /// <summary>
        /// The component must be cached here before Play, SetAnimationOffset or GetAnimationLength
        /// is called. The element stays hidden until Activate is called.
        /// </summary>
        public override void OnBegin()
        {
            this.m_animation = base.GetComponent<UnityEngine.Animation>();
            this.Deactivate();
        }

        public override void OnUpdate()
        {
        }

        public override void OnEnd()
        {
        }
    }
}

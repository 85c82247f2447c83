/*
 * A tutorial arrow: OnBegin caches the Animation on EXT_AnimationObj, Play moves the element to
 * the world origin, shows it and plays the default clip, and Stop only hides it.
 */
using UnityEngine;

namespace Game.Battle
{
    public class GUITutorialArrow : GameGUIIElement
    {
        public GameObject EXT_AnimationObj;
        private Animation m_animation;
        private string m_animationName = string.Empty;

        /// <summary>
        /// OnBegin must have run first, or m_animation is null when Play is called.
        /// </summary>
        public void Play()
        {
            base.transform.position = Vector2.zero;
            base.Show();
            this.m_animation.Play();
        }

        public void Stop()
        {
            base.Hide();
        }

        public override void OnBegin()
        {
            this.m_animation = EXT_AnimationObj.GetComponent<Animation>();
        }

        public override void OnUpdate()
        {
        }

        public override void OnEnd()
        {
        }
    }
}

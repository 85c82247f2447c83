/*
 * Plays named animations on track 0 of the parent's current skeleton and runs one stored callback
 * when the animation completes. Play checks that the skeleton is valid and contains the animation,
 * subscribes once to the Spine state's Complete event, and stores the callback. OnComplete clears
 * the callback before calling it, so the callback itself may start the next animation.
 */
using UnityEngine;

namespace Game.Battle
{
    // 액터 스켈레톤의 애니메이션 재생. "idle" 은 반복, 나머지는 한 번 재생 후 끝을 알린다.
    public class AnimationControl : IElement
    {
        public const string IDLE = "idle";

        System.Action m_endProc = null;
        Spine.AnimationState m_state = null;

        SkeletonAnimation Animation
        {
            get { return Parent.View.Current == null ? null : Parent.View.Current.Animation; }
        }

        public bool Play(string name)
        {
            return Play(name, null);
        }

        public bool Play(string name, System.Action endProc)
        {
            SkeletonAnimation anim = Animation;
            if (anim == null || !anim.valid || anim.state == null || string.IsNullOrEmpty(name))
                return false;

            if (anim.skeleton.data.FindAnimation(name) == null)
                return false;

            Hook(anim.state);
            m_endProc = endProc;
            // Only "idle" loops. Any pending endProc was replaced just above, so the callback of
            // an interrupted animation never runs.
            anim.state.SetAnimation(0, name, name == IDLE);
            return true;
        }

        /// 첫 애니메이션이 끝나면 다음 것을, 그것도 끝나면 endProc.
        public void PlayNPlay(string first, string second, System.Action endProc)
        {
            bool played = Play(first, () =>
            {
                if (!Play(second, endProc) && endProc != null)
                    endProc();
            });

            // If the first animation cannot play, the second starts at once. If neither plays,
            // endProc still runs, so callers are not left waiting.
            if (!played && !Play(second, endProc) && endProc != null)
                endProc();
        }

        void Hook(Spine.AnimationState state)
        {
            if (m_state == state)
                return;
            m_state = state;
            m_state.Complete += OnComplete;
        }

        void OnComplete(Spine.AnimationState state, int trackIndex, int loopCount)
        {
            if (trackIndex != 0 || m_endProc == null)
                return;

            // Cleared before the call, so a callback that calls Play can store a new endProc
            // without it being wiped afterwards.
            System.Action endProc = m_endProc;
            m_endProc = null;
            endProc();
        }

        public override void OnRelease()
        {
            m_endProc = null;
        }
    }
}

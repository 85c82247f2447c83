/*
 * Wraps a Spine SkeletonAnimation that is found in the children or added to the GameObject. It
 * keeps the animation's speed in step with a shared static time scale and re-raises Spine
 * animation events through a small event object. Load assigns the skeleton data, resets the
 * animation and then hooks the event stream, while Update copies TimeScale every frame. Bound and
 * Scale describe a box standing on Position, from which the center and top points are derived.
 */
using UnityEngine;

namespace Game.Battle
{
    // 액터의 모양(스파인 스켈레톤). 애니메이션 텍스트 키("a", "h", "snd")는 TextKey.Trigger 로 알린다.
    public class ActorShape : MonoBehaviour
    {
        public class TextKeyEvent
        {
            public event System.Action<string, int, float, string> Trigger;

            public void Fire(string name, int intKey, float floatKey, string stringKey)
            {
                if (Trigger != null)
                    Trigger(name, intKey, floatKey, stringKey);
            }
        }

        /// <summary>
        /// Shared by every shape. Update copies it into each animation every frame, so a change
        /// reaches all actors from the next frame.
        /// </summary>
        public static float TimeScale = 1.0f;

        public Vector2 Bound = new Vector2(100.0f, 100.0f);
        public float Scale = 1.0f;

        TextKeyEvent m_textKey = new TextKeyEvent();
        SkeletonAnimation m_animation = null;
        /// <summary>
        /// The Spine state whose Event is already subscribed, kept so the same state is not hooked
        /// twice.
        /// </summary>
        Spine.AnimationState m_eventState = null;

        public Actor Parent { get; set; }

        public TextKeyEvent TextKey
        {
            get { return m_textKey; }
        }

        public Vector3 Position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public SkeletonAnimation Animation
        {
            get
            {
                // Looked up once in the children and cached. If none exists, the getter returns
                // null and searches again on later calls.
                if (m_animation == null)
                    m_animation = GetComponentInChildren<SkeletonAnimation>();
                return m_animation;
            }
        }

        /// 스켈레톤을 읽어 붙이고 그 이벤트를 텍스트 키로 넘긴다.
        public void Load(SkeletonDataAsset asset)
        {
            SkeletonAnimation anim = Animation;
            if (anim == null)
                anim = m_animation = gameObject.AddComponent<SkeletonAnimation>();

            anim.skeletonDataAsset = asset;
            // Reset rebuilds the skeleton from the new data. The hook comes after it because it
            // reads anim.state: a replaced state gets hooked again, and an unchanged one is
            // skipped.
            anim.Reset();
            anim.timeScale = TimeScale;
            HookEvents();
        }

        void HookEvents()
        {
            SkeletonAnimation anim = Animation;
            if (anim == null || anim.state == null || anim.state == m_eventState)
                return;

            m_eventState = anim.state;
            m_eventState.Event += (state, trackIndex, e) =>
            {
                m_textKey.Fire(e.Data.Name, e.Int, e.Float, e.String);
            };
        }

        void Update()
        {
            SkeletonAnimation anim = Animation;
            if (anim != null)
                anim.timeScale = TimeScale;
        }

        public void SetVisible(bool visible)
        {
            foreach (UnityEngine.Renderer r in GetComponentsInChildren<UnityEngine.Renderer>())
                r.enabled = visible;
        }

        public Vector3 GetCenterPosition()
        {
            Vector3 p = Position;
            // Example: Position y 10, Bound.y 100 and Scale 2 give a center y of 10 + 100 * 0.5 *
            // 2 = 110. The top point below gives 210.
            return new Vector3(p.x, p.y + Bound.y * 0.5f * Scale, p.z);
        }

        public Vector3 GetCenterTopPosition()
        {
            Vector3 p = Position;
            return new Vector3(p.x, p.y + Bound.y * Scale, p.z);
        }

        public Vector3 GetCenterBottomPosition()
        {
            return Position;
        }
    }
}

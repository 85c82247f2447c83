/*
 * Singleton that owns the battle camera and runs a list of timed camera events each frame,
 * alongside clamped positioning, shake and background layer toggling. Callers queue an Event
 * subclass with Add. Update calls its OnBegin once on the first frame it sees it, then OnUpdate
 * every frame until it returns END, after which the event is dropped. Events run in parallel in
 * insertion order, so if two write the same camera property the later one wins. Awake captures the
 * shake component and the original culling mask that RestoreBackground later puts back.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game.Battle
{
    using Thinksquirrel.Utilities;

    public class GameCamera : TORROVEL.SingleMonoBehaviour<GameCamera>
    {
        /// <summary>
        /// Base for timed camera actions; OnUpdate returns END (true) to be removed or CONTINUE
        /// (false) to keep running.
        /// </summary>
        public class Event
        {
            public const bool END = true;
            public const bool CONTINUE = false;

            public bool isInit = false;
            public float TimeDelta = 0.0f;
            /// <summary>
            /// Seconds of scaled time the event lasts; Add overwrites this with its timeLength
            /// argument.
            /// </summary>
            public float TimeLength = 0.5f;

            public virtual void OnBegin(GameCamera gameCamera)
            {
            }
            
            public virtual bool OnUpdate(GameCamera gameCamera)
            {
                return END;
            }

            /// <summary>
            /// Advances TimeDelta by frame time multiplied by the TimeController scale, so camera
            /// events slow down or speed up with battle speed. Subclasses must call it themselves
            /// inside OnUpdate.
            /// </summary>
            public void UpdateTime()
            {
                TimeDelta += Time.deltaTime * TimeController.Instance.TimeScale;
            }
        }

        [HideInInspector]
        public Camera                                               Camera                                  ;
        public const int                                            GAME                                    = 0;
        public const int                                            BATTLE                                  = 1;
        public const int                                            MAX                                     = 2;

        private List<Event>                                         m_events                                = new List<Event>();
        private List<Event>                                         m_removes                               = new List<Event>();

        private CameraShake                                         m_shake                                 = null;

        private int                                                 m_cullingMask;

        [StringToID(StringIDMask.Layer)]
        public string EXT_BackgroundLayerName = string.Empty;

        void Awake()
        {
            // Camera must already be assigned here, since the shake component and the initial
            // culling mask are read from it.
            CreateInstance(this);

            m_shake = Camera.GetComponent<CameraShake>();
            // Saved so RestoreBackground can undo ClearBackground.
            m_cullingMask = Camera.cullingMask;
        }

        void Update()
        {
            foreach(Event e in m_events)
            {
                if(e.isInit == false)
                {
                    e.OnBegin(this);
                    e.isInit = true;
                }

                if(e.OnUpdate(this))
                {
                    m_removes.Add(e);
                }
            }

            // Finished events are collected and removed after the loop, because removing from
            // m_events while enumerating it would throw.
            if(m_removes.Count > 0)
            {
                foreach(Event e in m_removes)
                {
                    m_events.Remove(e);
                }
                m_removes.Clear();
            }
        }

        /// <summary>
        /// The event is not started here; OnBegin runs on the next Update, so fields set on the
        /// returned object before then, such as Target or ZoomFactor, are picked up.
        /// </summary>
        public EventType Add<EventType>(float timeLength, bool replace = false) where EventType : Event, new()
        {
            EventType newElement = new EventType();
            newElement.TimeLength = timeLength;
            newElement.isInit = false;
            m_events.Add(newElement);

            return newElement;
        }

        public void Clear()
        {
            // Drops every queued event at once without calling anything more on them; the camera
            // stays wherever they left it.
            m_events.Clear();
        }

        /// <summary>
        /// Keeps the visible area inside the fixed scene bounds. Example with HalfWidth 640 and a
        /// half view width of 448: x = 300 would show up to 748, so x becomes 192. If the view is
        /// wider than the bounds both checks fire and the negative side wins, and z is set to 0.
        /// </summary>
        public void SetPosition(Vector2 position)
        {
            Vector2 assumePosition  = position;
            Vector2 assumeSize      = getSize() * 0.5f;

            if (position.x + assumeSize.x > FixedSize.HalfWidth)
            {
                assumePosition.x = FixedSize.HalfWidth - assumeSize.x;
            }
            if (position.x - assumeSize.x < -FixedSize.HalfWidth)
            {
                assumePosition.x = -(FixedSize.HalfWidth - assumeSize.x);
            }
            if (position.y + assumeSize.y > FixedSize.HalfHeight)
            {
                assumePosition.y = FixedSize.HalfHeight - assumeSize.y;
            }
            if (position.y - assumeSize.y < -FixedSize.HalfHeight)
            {
                assumePosition.y = -(FixedSize.HalfHeight - assumeSize.y);
            }
        
            Camera.transform.position = assumePosition;
        }

        public void RestoreBackground()
        {
            // Puts back the mask read in Awake, which also undoes any other culling changes made
            // since then.
            Camera.cullingMask = m_cullingMask;
        }

        public void ClearBackground()
        {
            // Clears only the background layer's bits from the current mask, leaving other layers
            // as they are.
            int mask = LayerMask.GetMask(EXT_BackgroundLayerName);
            Camera.cullingMask = Camera.cullingMask & ~mask;
        }

        public void Shake(float distance, CameraShake.ShakeType shakeType = CameraShake.ShakeType.LocalPosition)
        {
            m_shake.distance = distance;
            m_shake.Shake();
            m_shake.shakeType = shakeType;
        }

        private Vector2 getSize()
        {
            ////현재 카메라의 비율.
            float ratio = Camera.orthographicSize / FixedSize.OrthographicSize;

            ////비율을 통해 scene의 모든 object의 크기를 얻어온다.
            float width     = FixedSize.Width * ratio;
            // e.g. an orthographic size at 70% of the base gives 70% of the fixed width and
            // height; SetPosition halves this to get the half extents.
            float height    = FixedSize.Height * ratio;

            return new Vector2(width, height);
        }
    }
}

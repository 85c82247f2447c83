/*
 * Animates the camera's orthographic size from its value at begin time to a size derived from
 * ZoomFactor. It interpolates linearly over TimeLength and snaps to the end size once time is up.
 */
using UnityEngine;

namespace Game.Battle
{
    public class CameraZoomEvent : GameCamera.Event
    {
        /// <summary>
        /// Percentage zoom; values above 100 shrink the orthographic size and so zoom in.
        /// </summary>
        public float            ZoomFactor          = 130.0f;

        private float           m_startFactor       = 0.0f;
        private float           m_endFactor         = 0.0f;

        public override void OnBegin(GameCamera gameCamera)
        {
            m_startFactor           = gameCamera.Camera.orthographicSize;
            // Works out to base size times (2 - ZoomFactor/100): 130 gives 0.7 of the base, 100
            // gives the base, 70 gives 1.3.
            m_endFactor             = FixedSize.OrthographicSize - FixedSize.OrthographicSize * (ZoomFactor * 0.01f - 1.0f);
            TimeDelta               = 0.0f;
        }

        public override bool OnUpdate(GameCamera gameCamera)
        {
            Camera camera = gameCamera.Camera;

            UpdateTime();
            
            if (TimeDelta >= TimeLength)
            {
                camera.orthographicSize = m_endFactor;
                return END;
            }

            float lerp                  = TimeDelta / TimeLength;
            float newFactor             = Mathf.Lerp(m_startFactor, m_endFactor, lerp);
            camera.orthographicSize     = newFactor;

            return CONTINUE;
        }
    }
}

/*
 * Slides the camera linearly from wherever it is when the event begins to Target over TimeLength.
 * On the update where elapsed time reaches that length, it snaps exactly onto Target.
 */
using UnityEngine;

namespace Game.Battle
{
    public class CameraMoveEvent : GameCamera.Event
    {
        public Vector2          Target              = Vector2.zero;
        private Vector2         m_startPosition     = Vector2.zero;

        public override void OnBegin(GameCamera gameCamera)
        {
            TimeDelta           = 0.0f;
            // The start is captured when the event begins, not when it is built, so moves queued
            // one after another each start from wherever the previous one left the camera.
            m_startPosition     = gameCamera.Camera.transform.position;
        }

        public override bool OnUpdate(GameCamera gameCamera)
        {
            Camera camera = gameCamera.Camera;

            UpdateTime();

            if (TimeDelta >= TimeLength)
            {
                camera.transform.position   = Target;

                return END;
            }

            // Fraction of the move done; e.g. 0.2 elapsed of 0.5 gives 0.4, placing the camera 40%
            // of the way to Target.
            float lerp                  = TimeDelta / TimeLength;
            Vector2 newPosition         = Vector2.Lerp(m_startPosition, Target, lerp);
            camera.transform.position   = newPosition;

            return CONTINUE;
        }
    }
}

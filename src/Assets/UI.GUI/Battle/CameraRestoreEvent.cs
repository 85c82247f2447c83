/*
 * Returns the camera to its default zoom and to the origin by driving a private zoom event and a
 * private move event side by side. Both get this event's TimeLength, so they finish on the same
 * frame.
 */
using UnityEngine;

namespace Game.Battle
{
    public class CameraRestoreEvent : GameCamera.Event
    {
        private CameraZoomEvent m_zoomEvent     = new CameraZoomEvent();
        private CameraMoveEvent m_moveEvent     = new CameraMoveEvent();

        public override void OnBegin(GameCamera gameCamera)
        {
            // A factor of 100 makes CameraZoomEvent aim at exactly the base orthographic size.
            m_zoomEvent.ZoomFactor              = 100.0f;
            m_zoomEvent.TimeLength              = TimeLength;
            m_zoomEvent.OnBegin(gameCamera);

            m_moveEvent.Target                  = Vector2.zero;
            m_moveEvent.TimeLength              = TimeLength;
            m_moveEvent.OnBegin(gameCamera);
        }

        public override bool OnUpdate(GameCamera gameCamera)
        {
            // Reports END only once both inner events have reported END, though both are still
            // updated every frame.
            bool result = true;

            if(false == m_zoomEvent.OnUpdate(gameCamera))
            {
                result = false;
            }

            if(false == m_moveEvent.OnUpdate(gameCamera))
            {
                result = false;
            }

            return result;
        }
    }
}

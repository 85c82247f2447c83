/*
 * Shared dispatcher for animation text-key events. Each recognized key name triggers one camera or
 * timing effect, and unrecognized names do nothing. Slow motion goes through the directing manager
 * singleton, and zoom and shake through the game camera singleton. Both camera move keys are
 * handed on unchanged to the caller's callback.
 */
using System;

using Game.Battle;
using Thinksquirrel.Utilities;

namespace Game
{
    //------------------------------------------------------------------------
    //公共Animation Key 值事件
    //------------------------------------------------------------------------
    public static class CommonTextKeyEvent
    {
        public const string CAMERA_ZOOM = "cz";
        public const string CAMERA_SHAKE = "cs";
        public const string SLOW_MOTION = "sm";
        public const string CAMERA_MOVE_TARGET = "cmt";
        public const string CAMERA_MOVE = "cm";

        /// <summary>
        /// The checks are independent ifs, not else-if, but each name matches at most one constant.
        /// If targetTriggerEvent is null, "cmt" and "cm" are dropped silently.
        /// </summary>
        public static void OnCommonTrigger(string name, int intVal, float floatVal, string stringVal, System.Action<string, int, float, string> targetTriggerEvent = null)
        {
            if(SLOW_MOTION == name)
            {
                //执行时间
                Directing.Manager.Instance.AddMultiple<Battle.TimeScaleDirecting>(new Battle.TimeScaleDirecting(floatVal, 0.3f));
            }

            if (CAMERA_ZOOM == name)
            {
                // floatVal becomes the zoom factor; it is set on the event after Add returns it.
                var cameraZoomEvent = Battle.GameCamera.Instance.Add<Battle.CameraZoomEvent>(0.2f);
                cameraZoomEvent.ZoomFactor = floatVal;
            }

            if(CAMERA_SHAKE == name)
            {
                Battle.GameCamera.Instance.Shake(floatVal, CameraShake.ShakeType.CameraMatrix);
            }

            if(CAMERA_MOVE_TARGET == name || CAMERA_MOVE == name)
            {
                if (null != targetTriggerEvent)
                {
                    targetTriggerEvent(name, intVal, floatVal, stringVal);
                }
            }
        }
    }
}

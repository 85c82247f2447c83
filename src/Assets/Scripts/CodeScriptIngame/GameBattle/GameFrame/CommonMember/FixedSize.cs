/*
 * Fixes a 1280x720 design resolution and converts between it and the device screen or GUI
 * coordinates. GUIRevisionY turns a center-origin y into a top-down value, so y = 0 gives 720 -
 * (360 + 0) = 360.
 */
using UnityEngine;
/// <summary>
/// 사이즈 고정 스케일 사용
/// </summary>
namespace Game
{
    public class FixedSize
    {
        public static float Width = 1280.0f;
        public static float Height = 720.0f;

        /// <summary>
        /// Static fields initialize in textual order once, so reassigning Width or Height later
        /// does not update these derived values.
        /// </summary>
        public static float HalfWidth = Width * 0.5f;
        public static float HalfHeight = Height * 0.5f;

        public static Vector2 Size = new Vector2(Width, Height);
        public static float OrthographicSize = Height * 0.5f;

        public static float GUIRevisionX(float x)
        {
            return HalfWidth + x;
        }

        public static float GUIRevisionY(float y)
        {
            return Height - (HalfHeight + y);
        }

        public static Vector2 GetScreenRatio()
        {
            return new Vector2(Width / Screen.width, Height / Screen.height);
        }
    }
}

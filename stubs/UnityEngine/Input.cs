// Stand-in for the Unity engine's input: keys and taps that the start (stubs/UnityPlayer) presses.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, Mouse0 = 323, Mouse1, Mouse2, Menu = 319 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> queuedDown = new HashSet<KeyCode>(), queuedUp = new HashSet<KeyCode>();
        static readonly List<Touch> touchList = new List<Touch>();

        public static Vector3 mousePosition { get; set; }
        public static bool multiTouchEnabled { get; set; }
        public static int touchCount { get { return touchList.Count; } }
        public static Touch[] touches { get { return touchList.ToArray(); } }
        /// <summary>
        /// Always zero in this stub, while Unity reports the device's accelerometer.
        /// </summary>
        public static Vector3 acceleration { get { return Vector3.zero; } }
        public static bool anyKeyDown { get { return down.Count > 0; } }
        public static Touch GetTouch(int index) { return touchList[index]; }

        /// <summary>The start presses a key: down this frame, up the next.</summary>
        public static void Press(KeyCode key) { queuedDown.Add(key); }
        internal static void BeginFrame()
        {
            down.Clear(); up.Clear();
            foreach (KeyCode k in queuedUp) { up.Add(k); held.Remove(k); }
            queuedUp.Clear();
            foreach (KeyCode k in queuedDown) { down.Add(k); held.Add(k); queuedUp.Add(k); }
            queuedDown.Clear();
        }
        internal static void EndFrame() { }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(string key) { return System.Enum.TryParse(key, true, out KeyCode k) && GetKeyDown(k); }
        public static bool GetKeyUp(string key) { return System.Enum.TryParse(key, true, out KeyCode k) && GetKeyUp(k); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        /// <summary>
        /// Every axis reads 0 and every button reads not pressed, even for names Unity does not
        /// know, which Unity rejects with an ArgumentException.
        /// </summary>
        public static float GetAxis(string axis) { return 0f; }
        public static bool GetButtonDown(string button) { return false; }
    }
}

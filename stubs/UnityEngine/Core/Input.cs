// Engine stand-in: Input. Nothing is read from a device; Engine.PressKey (stand-in only) makes a key
// count as pressed during the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32 }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_Pressed = new HashSet<KeyCode>();
        static int s_PressedFrame = -1;

        internal static void Press(KeyCode key)
        {
            if (s_PressedFrame != Time.frameCount + 1) s_Pressed.Clear();
            s_PressedFrame = Time.frameCount + 1;
            s_Pressed.Add(key);
        }

        /// <summary>A new run: no key pressed (frame numbers start again).</summary>
        internal static void Reset()
        {
            s_Pressed.Clear();
            s_PressedFrame = -1;
        }

        public static bool multiTouchEnabled { get; set; } = true;

        /// <summary>No touch screen: no touches and the mouse rests at the origin, never pressed.</summary>
        public static Touch[] touches { get { return new Touch[0]; } }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static bool GetMouseButtonDown(int button) { return false; }

        public static bool GetKeyDown(KeyCode key) { return s_PressedFrame == Time.frameCount && s_Pressed.Contains(key); }
        public static bool GetKey(KeyCode key) { return GetKeyDown(key); }
    }
}

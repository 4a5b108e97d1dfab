// Stand-in for UnityEngine.Input and KeyCode. The host presses and releases keys and mouse buttons
// between frames (PressKey, ReleaseKey, mouseDelta - host API Unity lacks); GetKeyDown is true
// during the one Step that follows the press.
using System.Collections.Generic;

namespace UnityEngine {
    public static class Input {
        static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_down = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => s_held.Contains(key) || s_down.Contains(key);
        public static bool GetKeyDown(KeyCode key) => s_down.Contains(key);

        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);

        /// <summary>Host API: holds key down from the next frame on.</summary>
        public static void PressKey(KeyCode key) {
            if (s_held.Add(key)) s_pressed.Add(key);
        }

        /// <summary>Host API: lets key go from the next frame on.</summary>
        public static void ReleaseKey(KeyCode key) {
            s_held.Remove(key);
        }

        /// <summary>Host API: mouse movement of the frame, read by the InControl replacement.</summary>
        public static Vector2 mouseDelta { get; set; }

        // Called by Engine.Step at the start of each frame.
        internal static void Update() {
            s_down = s_pressed;
            s_pressed = new HashSet<KeyCode>();
        }

        internal static void ResetInput() {
            s_held.Clear();
            s_pressed.Clear();
            s_down.Clear();
            mouseDelta = default;
        }
    }

    public enum KeyCode {
        None = 0,
        Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha1 = 49, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8,
        A = 97, D = 100, E, I = 105, J, K, L, Q = 113, R, S, W = 119, Z = 122,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, PageUp = 280, PageDown = 281,
        LeftShift = 304,
        Mouse0 = 323, Mouse1, Mouse2,
    }
}

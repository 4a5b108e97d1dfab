// Stand-in for UnityEngine.Input and KeyCode. The host presses and releases keys and mouse buttons
// between frames (PressKey, ReleaseKey, PressMouseButton, ReleaseMouseButton, mouseDelta - host API
// Unity lacks); GetKeyDown/GetKeyUp are true during the one Step that follows the change.
using System.Collections.Generic;

namespace UnityEngine {
    public static class Input {
        static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_pressed = new HashSet<KeyCode>(), s_released = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_down = new HashSet<KeyCode>(), s_up = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => s_held.Contains(key) || s_down.Contains(key);
        public static bool GetKeyDown(KeyCode key) => s_down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_up.Contains(key);

        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

        /// <summary>Host API: holds key down from the next frame on.</summary>
        public static void PressKey(KeyCode key) {
            if (s_held.Add(key)) s_pressed.Add(key);
        }

        /// <summary>Host API: lets key go from the next frame on.</summary>
        public static void ReleaseKey(KeyCode key) {
            if (s_held.Remove(key)) s_released.Add(key);
        }

        public static void PressMouseButton(int button) => PressKey(KeyCode.Mouse0 + button);
        public static void ReleaseMouseButton(int button) => ReleaseKey(KeyCode.Mouse0 + button);

        /// <summary>Host API: mouse movement of the frame, read by the InControl replacement.</summary>
        public static Vector2 mouseDelta { get; set; }

        // Called by Engine.Step at the start of each frame.
        internal static void Update() {
            s_down = s_pressed;
            s_up = s_released;
            s_pressed = new HashSet<KeyCode>();
            s_released = new HashSet<KeyCode>();
        }

        internal static void ResetInput() {
            s_held.Clear();
            s_pressed.Clear();
            s_released.Clear();
            s_down.Clear();
            s_up.Clear();
            mouseDelta = default;
        }
    }

    public enum KeyCode {
        None = 0,
        Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Quote = 39, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Semicolon = 59, Equals = 61, LeftBracket = 91, Backslash = 92, RightBracket = 93, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadEnter = 271,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
    }
}

// Stand-in for InControl's OneAxisInputControl (small working replacement): a value updated once a frame,
// with pressed / just pressed / just released state and implicit bool and float conversions.
using System;

namespace InControl {
    public class OneAxisInputControl {
        bool lastPressed;

        public float Value { get; private set; }
        /// <summary>Pressed while the value is not zero (InControl's default state threshold of 0).</summary>
        public bool IsPressed { get; private set; }
        public bool WasPressed => IsPressed && !lastPressed;
        public bool WasReleased => !IsPressed && lastPressed;

        /// <summary>Sets this frame's value; the previous frame's pressed state is kept for WasPressed/WasReleased.</summary>
        internal void CommitWithValue(float value) {
            lastPressed = IsPressed;
            Value = value;
            IsPressed = Math.Abs(value) > 0f;
        }

        public static implicit operator bool(OneAxisInputControl control) => control.IsPressed;
        public static implicit operator float(OneAxisInputControl control) => control.Value;
    }
}

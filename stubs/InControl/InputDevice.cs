// Stand-in for InControl's InputDevice and InputManager (small working replacement): one controller whose
// control values the host sets; Vibrate keeps the last intensity.
using System;
using System.Collections.Generic;

namespace InControl {
    public class InputDevice {
        readonly Dictionary<InputControlType, float> controls = new Dictionary<InputControlType, float>();

        /// <summary>Host: sets a control's value (buttons 0 or 1, stick directions and triggers 0..1).</summary>
        public void SetControl(InputControlType control, float value) => controls[control] = value;

        /// <summary>A control's value as actions read it: the positive part, at most 1.</summary>
        public float GetControlValue(InputControlType control) =>
            controls.TryGetValue(control, out var v) ? Math.Clamp(v, 0f, 1f) : 0f;

        /// <summary>Host: the intensity passed to the last Vibrate call.</summary>
        public float VibrationIntensity { get; private set; }

        public void Vibrate(float intensity) => VibrationIntensity = intensity;
    }

    public static class InputManager {
        static InputDevice activeDevice;

        /// <summary>The controller actions read; a fresh one after each Engine.Reset. The host may replace it.</summary>
        public static InputDevice ActiveDevice {
            get {
                PlayerActionSet.Hook();
                return activeDevice ??= new InputDevice();
            }
            set {
                PlayerActionSet.Hook();
                activeDevice = value;
            }
        }

        internal static void ResetDevice() => activeDevice = null;
    }
}

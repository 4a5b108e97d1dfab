// Stand-in for InControl's PlayerAction (small working replacement): an action whose value each frame is the
// largest of its default bindings (keys and mouse from UnityEngine.Input, controls from InputManager.ActiveDevice).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace InControl {
    public class PlayerAction : OneAxisInputControl {
        readonly List<Func<float>> bindings = new List<Func<float>>();

        public void AddDefaultBinding(Key key) {
            // Key and KeyCode share names (Key.Return -> KeyCode.Return); a key KeyCode lacks never reads pressed.
            if (Enum.TryParse(key.ToString(), out KeyCode code)) {
                bindings.Add(() => Input.GetKey(code) ? 1f : 0f);
            }
        }

        public void AddDefaultBinding(InputControlType control) {
            bindings.Add(() => InputManager.ActiveDevice.GetControlValue(control));
        }

        public void AddDefaultBinding(Mouse mouse) {
            switch (mouse) {
                case Mouse.LeftButton: bindings.Add(() => Input.GetMouseButton(0) ? 1f : 0f); break;
                case Mouse.RightButton: bindings.Add(() => Input.GetMouseButton(1) ? 1f : 0f); break;
                case Mouse.MiddleButton: bindings.Add(() => Input.GetMouseButton(2) ? 1f : 0f); break;
                case Mouse.PositiveX: bindings.Add(() => Part(Input.mouseDelta.x)); break;
                case Mouse.NegativeX: bindings.Add(() => Part(-Input.mouseDelta.x)); break;
                case Mouse.PositiveY: bindings.Add(() => Part(Input.mouseDelta.y)); break;
                case Mouse.NegativeY: bindings.Add(() => Part(-Input.mouseDelta.y)); break;
            }
        }

        static float Part(float v) => Math.Clamp(v, 0f, 1f);

        internal void Update() {
            float value = 0f;
            foreach (var binding in bindings) {
                value = Math.Max(value, binding());
            }
            CommitWithValue(value);
        }
    }
}

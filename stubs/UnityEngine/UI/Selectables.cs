// Stand-ins for UnityEngine.UI's Selectable, Button, Slider and Toggle: no pointer or
// navigation input; the values and their change events work as in Unity.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
    public class Selectable : MonoBehaviour {
        public bool interactable = true;

        public virtual void Select() {
            if (EventSystem.current == null) return;
            EventSystem.current.SetSelectedGameObject(gameObject);
        }
    }

    public class Button : Selectable {
    }

    public class Slider : Selectable {
        public class SliderEvent : UnityEvent<float> { }

        float _value;

        /// <summary>
        /// Plain fields here: Unity's Slider re-clamps and re-sets value when minValue or maxValue
        /// changes, but changing either one here leaves value as it was.
        /// </summary>
        public float minValue = 0f;
        public float maxValue = 1f;
        public bool wholeNumbers;
        public SliderEvent onValueChanged = new SliderEvent();

        public float value {
            get => _value;
            set => Set(value, true);
        }

        public void SetValueWithoutNotify(float input) => Set(input, false);

        void Set(float input, bool notify) {
            float v = Mathf.Clamp(input, minValue, maxValue);
            if (wholeNumbers) v = Mathf.Round(v);
            if (v == _value) return;
            _value = v;
            if (notify) onValueChanged.Invoke(v);
        }
    }

    public class Toggle : Selectable {
        public class ToggleEvent : UnityEvent<bool> { }

        bool _isOn;

        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn {
            get => _isOn;
            set => Set(value, true);
        }

        public void SetIsOnWithoutNotify(bool value) => Set(value, false);

        void Set(bool value, bool notify) {
            if (value == _isOn) return;
            _isOn = value;
            if (notify) onValueChanged.Invoke(value);
        }
    }
}

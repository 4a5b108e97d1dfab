// Stand-in for UnityEngine.EventSystems.EventSystem: keeps the selected object. No input is
// routed; EventSystem.current is the enabled event system enabled last.
using System.Collections.Generic;

namespace UnityEngine.EventSystems {
    public class EventSystem : MonoBehaviour {
        static readonly List<EventSystem> _enabled = new List<EventSystem>();

        static EventSystem() {
            Engine.OnReset += () => _enabled.Clear();
        }

        public static EventSystem current {
            get {
                _enabled.RemoveAll(e => e == null);
                return _enabled.Count > 0 ? _enabled[_enabled.Count - 1] : null;
            }
            set {
                _enabled.Remove(value);
                if (value != null) _enabled.Add(value);
            }
        }

        public GameObject currentSelectedGameObject { get; private set; }

        /// <summary>
        /// Only stores the object. Unity's EventSystem also sends deselect and select events to the
        /// old and new selections.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected) {
            currentSelectedGameObject = selected;
        }

        void OnEnable() {
            _enabled.Remove(this);
            _enabled.Add(this);
        }

        void OnDisable() {
            _enabled.Remove(this);
        }
    }
}

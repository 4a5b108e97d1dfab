// Stand-ins for UnityEngine.Component, Behaviour, MonoBehaviour (coroutines) and ScriptableObject.
// The lifecycle messages (Awake, OnEnable, Start, Update, ...) are sent by the Engine stand-in.
using System;
using System.Collections;

namespace UnityEngine {
    public class Component : Object {
        internal GameObject m_gameObject;

        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject?.m_transform;

        public string tag { get => m_gameObject.tag; set => m_gameObject.tag = value; }
        public bool CompareTag(string tag) => m_gameObject.CompareTag(tag);

        public T GetComponent<T>() => m_gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => m_gameObject.GetComponentInParent<T>(includeInactive);

        /// <summary>
        /// Unity's SendMessage also has overloads taking SendMessageOptions; here there is only the
        /// name and an optional value.
        /// </summary>
        public void SendMessage(string methodName, object value = null) => m_gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component {
        internal bool m_enabled = true;

        public bool enabled {
            get => m_enabled;
            set {
                if (m_enabled == value) return;
                m_enabled = value;
                if (this is MonoBehaviour mb) {
                    if (value) {
                        if (mb.m_awake) Engine.EnableIfNeeded(mb);
                    } else {
                        Engine.DisableIfNeeded(mb);
                    }
                }
            }
        }

        public bool isActiveAndEnabled => m_enabled && m_gameObject is not null && m_gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour {
        internal bool m_awake;
        internal bool m_started;
        internal bool m_onEnableCalled;

        /// <summary>Runs routine up to its first yield now; the frame loop resumes it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) {
            if (routine is null) {
                Debug.LogError("StartCoroutine called with a null routine");
                return null;
            }
            if (m_gameObject is null || !m_gameObject.activeInHierarchy) {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.StartCoroutine(this, routine);
        }

        /// <summary>
        /// Unity can also stop a coroutine by its IEnumerator or method name and has
        /// StopAllCoroutines; only the Coroutine handle form is offered here.
        /// </summary>
        public void StopCoroutine(Coroutine routine) {
            if (routine is not null && ReferenceEquals(routine.m_owner, this)) routine.m_done = true;
        }
    }

    public class ScriptableObject : Object {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type) {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            Engine.SerializedDefaults(so, 0);
            Engine.CallMessage(so, "Awake");
            Engine.CallMessage(so, "OnEnable");
            return so;
        }
    }
}

// Stand-in for UnityEngine.GameObject: components, activation (Awake/OnEnable/OnDisable down the
// hierarchy), tags and layers, SendMessage/BroadcastMessage by name.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public sealed class GameObject : Object {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool m_dontDestroyOnLoad;
        internal bool m_destroying;
        internal string m_tag = "Untagged";
        internal int m_layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(typeof(Transform), name) { }

        internal GameObject(Type transformType, string name) {
            m_name = name;
            m_transform = (Transform)Activator.CreateInstance(transformType, true);
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            Engine.s_objects.Add(this);
        }

        public Transform transform => m_transform;
        public GameObject gameObject => this;

        /// <summary>
        /// Any string is stored as the tag; Unity throws a UnityException when the tag is not
        /// defined in its tag list.
        /// </summary>
        public string tag { get => m_tag; set => m_tag = value; }
        /// <summary>
        /// Any int is stored; Unity accepts only layers 0 to 31 and logs an error otherwise.
        /// Physics.Raycast tests this value with 1 &lt;&lt; layer, and C# keeps only the low five
        /// bits of the shift count, so a layer of 32 acts as 0 and 33 as 1.
        /// </summary>
        public int layer { get => m_layer; set => m_layer = value; }
        public bool CompareTag(string tag) => m_tag == tag;

        public bool activeSelf => m_activeSelf;

        public bool activeInHierarchy {
            get {
                for (Transform t = m_transform; t is not null; t = t.m_parent) {
                    if (!t.m_gameObject.m_activeSelf) return false;
                }
                return true;
            }
        }

        public void SetActive(bool value) {
            if (m_activeSelf == value) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            Engine.ActiveChanged(this, was);
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType) {
            if (componentType is null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract) {
                Debug.LogError("AddComponent asking for invalid type " + componentType);
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(componentType)) return ReplaceTransform(componentType);
            var c = (Component)Activator.CreateInstance(componentType, true);
            Engine.SerializedDefaults(c, 0);
            Engine.Attach(this, c);
            if (c is MonoBehaviour mb && activeInHierarchy) Engine.AwakeAndEnable(mb);
            return c;
        }

        // A RectTransform added to an object replaces its plain Transform, keeping place and children.
        Transform ReplaceTransform(Type type) {
            Transform old = m_transform;
            if (type.IsInstanceOfType(old) || !type.IsSubclassOf(old.GetType())) return old;
            var n = (Transform)Activator.CreateInstance(type, true);
            n.m_gameObject = this;
            n.m_localPosition = old.m_localPosition;
            n.m_localRotation = old.m_localRotation;
            n.m_localScale = old.m_localScale;
            n.m_parent = old.m_parent;
            if (old.m_parent is not null) {
                List<Transform> siblings = old.m_parent.m_children;
                siblings[Engine.IndexOfRef(siblings, old)] = n;
            }
            n.m_children.AddRange(old.m_children);
            foreach (Transform child in n.m_children) child.m_parent = n;
            old.m_children.Clear();
            m_components[0] = n;
            m_transform = n;
            old.m_destroyed = true;
            return n;
        }

        public Component GetComponent(Type type) {
            foreach (Component c in m_components) {
                if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public T[] GetComponents<T>() {
            var list = new List<T>();
            foreach (Component c in m_components) {
                if (!c.m_destroyed && c is T t) list.Add(t);
            }
            return list.ToArray();
        }

        // Inactive objects, this one too, are skipped unless includeInactive.
        public Component GetComponentInChildren(Type type, bool includeInactive = false) {
            if (!includeInactive && !activeInHierarchy) return null;
            Component c = GetComponent(type);
            if (c is not null) return c;
            foreach (Transform child in m_transform.m_children.ToArray()) {
                if (child.m_destroyed || !includeInactive && !child.m_gameObject.m_activeSelf) continue;
                c = child.m_gameObject.GetComponentInChildren(type, includeInactive);
                if (c is not null) return c;
            }
            return null;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false) =>
            (T)(object)GetComponentInChildren(typeof(T), includeInactive);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
            var list = new List<T>();
            CollectInChildren(this, includeInactive, list);
            return list.ToArray();
        }

        static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> list) {
            list.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.m_transform.m_children.ToArray()) {
                if (!child.m_destroyed && (includeInactive || child.m_gameObject.m_activeSelf)) CollectInChildren(child.m_gameObject, includeInactive, list);
            }
        }

        public Component GetComponentInParent(Type type, bool includeInactive = false) {
            for (Transform t = m_transform; t is not null; t = t.m_parent) {
                GameObject go = t.m_gameObject;
                if (!includeInactive && !go.activeInHierarchy) continue;
                Component c = go.GetComponent(type);
                if (c is not null) return c;
            }
            return null;
        }

        public T GetComponentInParent<T>(bool includeInactive = false) =>
            (T)(object)GetComponentInParent(typeof(T), includeInactive);

        // ---- messages ----

        /// <summary>Calls methodName (private too) on every MonoBehaviour of this active object.</summary>
        public void SendMessage(string methodName, object value = null) {
            if (!activeInHierarchy) return;
            if (!Engine.SendMessageTo(this, methodName, value)) {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>Calls methodName on every MonoBehaviour of this object and its active children.</summary>
        public void BroadcastMessage(string methodName, object value = null) {
            if (!Broadcast(this, methodName, value)) {
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
            }
        }

        static bool Broadcast(GameObject go, string methodName, object value) {
            if (go.m_destroyed || !go.activeInHierarchy) return false;
            bool any = Engine.SendMessageTo(go, methodName, value);
            foreach (Transform child in go.m_transform.m_children.ToArray()) {
                if (Broadcast(child.m_gameObject, methodName, value)) any = true;
            }
            return any;
        }

        // ---- finding ----

        public static GameObject FindWithTag(string tag) {
            // Tags are compared as plain strings, so an undefined tag just gives null here,
            // whereas Unity throws for a tag that is not defined.
            foreach (GameObject go in Engine.s_objects.ToArray()) {
                if (!go.m_destroyed && go.m_tag == tag && go.activeInHierarchy) return go;
            }
            return null;
        }
    }
}

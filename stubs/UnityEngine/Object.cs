// Stand-in for UnityEngine.Object: names, Destroy (end of frame), DestroyImmediate, DontDestroyOnLoad,
// Instantiate (real cloning, see Engine.Clone), and Unity's "a destroyed object equals null" comparisons.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class Object {
        internal string m_name = "";
        internal bool m_destroyed;
        internal bool m_pendingDestroy;

        public string name {
            get => this is Component c && c.m_gameObject is not null ? c.m_gameObject.m_name : m_name;
            set {
                if (this is Component c && c.m_gameObject is not null) c.m_gameObject.m_name = value;
                else m_name = value;
            }
        }

        internal static bool Alive(Object o) => o is not null && !o.m_destroyed;

        public static bool operator ==(Object a, Object b) {
            bool aNull = !Alive(a), bNull = !Alive(b);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => Alive(o);

        public override bool Equals(object other) {
            if (other is not null && other is not Object) return false;
            return this == (Object)other;
        }

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name + " (" + GetType().FullName + ")";

        // ---- destruction ----

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        /// <summary>Destroys obj at the end of the frame, or after t seconds of scaled time.</summary>
        public static void Destroy(Object obj, float t) {
            if (!Alive(obj)) return;
            if (t <= 0f) obj.m_pendingDestroy = true;
            Engine.s_pendingDestroy.Add((obj, Time.s_time + Math.Max(0f, t)));
        }

        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target) {
            GameObject go = target as GameObject ?? (target as Component)?.m_gameObject;
            if (go is null) return;
            if (go.m_transform.m_parent is not null) {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.m_dontDestroyOnLoad = true;
        }

        // ---- cloning ----

        public static T Instantiate<T>(T original) where T : Object =>
            (T)Engine.Clone(original, null, false, default, default);

        public static T Instantiate<T>(T original, Transform parent) where T : Object =>
            (T)Engine.Clone(original, parent, false, default, default);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Engine.Clone(original, null, true, position, rotation);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)Engine.Clone(original, parent, true, position, rotation);

        internal Object CloneShallow() {
            var copy = (Object)MemberwiseClone();
            copy.m_destroyed = false;
            copy.m_pendingDestroy = false;
            return copy;
        }

        // ---- finding ----

        /// <summary>Live GameObjects or components of type T (active ones unless includeInactive).</summary>
        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object {
            var result = new List<T>();
            foreach (GameObject go in Engine.s_objects.ToArray()) {
                if (go.m_destroyed || (!includeInactive && !go.activeInHierarchy)) continue;
                if (go is T g) result.Add(g);
                foreach (Component c in go.m_components) {
                    if (!c.m_destroyed && c is T tc) result.Add(tc);
                }
            }
            return result.ToArray();
        }
    }
}

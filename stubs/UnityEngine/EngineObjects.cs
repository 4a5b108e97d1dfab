// Stand-in for the Unity engine's object bookkeeping (a partial file of Engine): the live objects,
// the lifecycle messages found by name through reflection, activation, destruction, scene loading and
// Instantiate's cloning of a hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
    public static partial class Engine {
        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static readonly List<(Object obj, double due)> s_pendingDestroy = new List<(Object, double)>();

        const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static int IndexOfRef<T>(List<T> list, T item) where T : class {
            for (int i = 0; i < list.Count; i++) {
                if (ReferenceEquals(list[i], item)) return i;
            }
            return -1;
        }

        internal static void RemoveRef<T>(List<T> list, T item) where T : class {
            int i = IndexOfRef(list, item);
            if (i >= 0) list.RemoveAt(i);
        }

        internal static void Attach(GameObject go, Component c) {
            c.m_gameObject = go;
            go.m_components.Add(c);
            if (c is MonoBehaviour mb) s_behaviours.Add(mb);
        }

        // ---- messages ----

        static readonly Dictionary<(Type, string), MethodInfo[]> s_methods = new Dictionary<(Type, string), MethodInfo[]>();

        static bool IsEngineBase(Type t) =>
            t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) ||
            t == typeof(ScriptableObject) || t == typeof(Object) || t == typeof(object);

        // Methods called name with at most one parameter, most derived first, overridden ones once.
        static MethodInfo[] Methods(Type type, string name) {
            if (s_methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
            var list = new List<MethodInfo>();
            var seen = new HashSet<MethodInfo>();
            for (Type t = type; t is not null && !IsEngineBase(t); t = t.BaseType) {
                foreach (MethodInfo m in t.GetMethods(AllInstance)) {
                    if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1) continue;
                    if (seen.Add(m.GetBaseDefinition())) list.Add(m);
                }
            }
            found = list.ToArray();
            s_methods[(type, name)] = found;
            return found;
        }

        static MethodInfo Message(Type type, string name) {
            foreach (MethodInfo m in Methods(type, name)) {
                if (m.GetParameters().Length == 0) return m;
            }
            return null;
        }

        /// <summary>Calls a parameterless message; an exception is logged, as Unity does.</summary>
        internal static object CallMessage(Object target, string name) {
            MethodInfo m = Message(target.GetType(), name);
            if (m is null) return null;
            try {
                return m.Invoke(target, null);
            } catch (TargetInvocationException e) {
                Debug.LogError(e.InnerException + "\n  (in " + target.GetType().Name + "." + name + ")");
                return null;
            }
        }

        internal static bool SendMessageTo(GameObject go, string name, object value) {
            bool any = false;
            foreach (Component c in go.m_components.ToArray()) {
                if (c.m_destroyed || c is not MonoBehaviour) continue;
                MethodInfo pick = null;
                object[] args = null;
                foreach (MethodInfo m in Methods(c.GetType(), name)) {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && (value is null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) {
                        pick = m;
                        args = new[] { value };
                        break;
                    }
                    if (ps.Length == 0 && pick is null) pick = m;
                }
                if (pick is null) continue;
                any = true;
                try {
                    pick.Invoke(c, args);
                } catch (TargetInvocationException e) {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
            return any;
        }

        // ---- activation ----

        internal static void AwakeAndEnable(MonoBehaviour mb) {
            if (mb.m_destroyed) return;
            if (!mb.m_awake) {
                mb.m_awake = true;
                CallMessage(mb, "Awake");
            }
            EnableIfNeeded(mb);
        }

        internal static void EnableIfNeeded(MonoBehaviour mb) {
            if (mb.m_destroyed || mb.m_onEnableCalled || !mb.isActiveAndEnabled) return;
            mb.m_onEnableCalled = true;
            CallMessage(mb, "OnEnable");
        }

        internal static void DisableIfNeeded(MonoBehaviour mb) {
            if (!mb.m_onEnableCalled) return;
            mb.m_onEnableCalled = false;
            CallMessage(mb, "OnDisable");
        }

        internal static void ActiveChanged(GameObject go, bool wasActive) {
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            if (now) ActivateTree(go);
            else DeactivateTree(go);
        }

        static void ActivateTree(GameObject go) {
            if (go.m_destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.m_components.ToArray()) {
                if (c is MonoBehaviour mb) AwakeAndEnable(mb);
            }
            foreach (Transform child in go.m_transform.m_children.ToArray()) {
                if (child.m_gameObject.m_activeSelf) ActivateTree(child.m_gameObject);
            }
        }

        static void DeactivateTree(GameObject go) {
            foreach (Component c in go.m_components.ToArray()) {
                if (c is MonoBehaviour mb) {
                    DisableIfNeeded(mb);
                    StopCoroutines(mb);
                }
            }
            foreach (Transform child in go.m_transform.m_children.ToArray()) {
                if (child.m_gameObject.m_activeSelf) DeactivateTree(child.m_gameObject);
            }
        }

        // ---- destruction ----

        internal static bool IsPendingDestroy(Component c) {
            if (c.m_pendingDestroy) return true;
            for (Transform t = c.m_gameObject.m_transform; t is not null; t = t.m_parent) {
                if (t.m_gameObject.m_pendingDestroy) return true;
            }
            return false;
        }

        internal static void DestroyNow(Object obj) {
            if (!Object.Alive(obj)) return;
            switch (obj) {
                case GameObject go:
                    DestroyGameObject(go);
                    break;
                case Transform t:
                    Debug.LogError("Can't destroy Transform component of '" + t.name + "'. Destroy the GameObject instead.");
                    break;
                case Component c:
                    if (c is MonoBehaviour mb) {
                        DisableIfNeeded(mb);
                        if (mb.m_awake) CallMessage(mb, "OnDestroy");
                        StopCoroutines(mb);
                    }
                    if (c.m_gameObject is not null) RemoveRef(c.m_gameObject.m_components, c);
                    c.m_destroyed = true;
                    break;
                case ScriptableObject so:
                    CallMessage(so, "OnDisable");
                    CallMessage(so, "OnDestroy");
                    so.m_destroyed = true;
                    break;
                default:
                    obj.m_destroyed = true;
                    break;
            }
        }

        static void Collect(GameObject go, List<GameObject> all) {
            all.Add(go);
            foreach (Transform child in go.m_transform.m_children) Collect(child.m_gameObject, all);
        }

        static void DestroyGameObject(GameObject go) {
            if (go.m_destroying) return;
            var all = new List<GameObject>();
            Collect(go, all);
            foreach (GameObject g in all) g.m_destroying = true;
            foreach (GameObject g in all) {
                foreach (Component c in g.m_components.ToArray()) {
                    if (c is MonoBehaviour mb && !mb.m_destroyed) DisableIfNeeded(mb);
                }
            }
            foreach (GameObject g in all) {
                foreach (Component c in g.m_components.ToArray()) {
                    if (c is MonoBehaviour mb && !mb.m_destroyed && mb.m_awake) CallMessage(mb, "OnDestroy");
                }
            }
            Transform parent = go.m_transform.m_parent;
            if (parent is not null) RemoveRef(parent.m_children, go.m_transform);
            go.m_transform.m_parent = null;
            foreach (GameObject g in all) MarkDestroyed(g);
        }

        static void MarkDestroyed(GameObject g) {
            foreach (Component c in g.m_components) {
                if (c is MonoBehaviour mb) StopCoroutines(mb);
                c.m_destroyed = true;
            }
            g.m_destroyed = true;
        }

        static void ProcessPendingDestroys() {
            double now = Time.s_time + 1e-6;
            for (int i = 0; i < s_pendingDestroy.Count; i++) {
                (Object obj, double due) = s_pendingDestroy[i];
                if (due > now) continue;
                s_pendingDestroy.RemoveAt(i--);
                DestroyNow(obj);
            }
        }

        // ---- scenes ----

        internal static void LoadScene(string sceneName) {
            // The old roots are destroyed and the new scene is built at once, inside the call.
            // Unity's SceneManager.LoadScene in single mode completes the load in the following
            // frame instead.
            foreach (GameObject go in s_objects.ToArray()) {
                if (!go.m_destroyed && go.m_transform.m_parent is null && !go.m_dontDestroyOnLoad) DestroyGameObject(go);
            }
            if (Scenes.TryGetValue(sceneName, out Action build)) build();
            else Debug.LogWarning("Scene '" + sceneName + "' couldn't be loaded: no builder in Engine.Scenes");
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent, bool hasPose, Vector3 position, Quaternion rotation) {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject) {
                Object copy = original.CloneShallow();
                copy.m_name = original.m_name + "(Clone)";
                return copy;
            }
            GameObject srcRoot = original as GameObject ?? (original as Component)?.m_gameObject;
            if (srcRoot is null) throw new ArgumentException("Instantiate: cannot clone " + original.GetType().Name);

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            GameObject root = CloneTree(srcRoot, null, map, pairs);
            foreach ((Component from, Component to) in pairs) CopyFields(from, to, map);

            Transform rt = root.m_transform, st = srcRoot.m_transform;
            if (parent is not null) {
                rt.m_parent = parent;
                parent.m_children.Add(rt);
            }
            if (hasPose) {
                rt.position = position;
                rt.rotation = rotation;
            } else if (parent is null) {
                rt.m_localPosition = st.position;
                rt.m_localRotation = st.rotation;
            }
            root.m_name = srcRoot.m_name + "(Clone)";
            ActivateTree(root);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs) {
            Transform st = src.m_transform;
            var go = new GameObject(st.GetType(), src.m_name) {
                m_activeSelf = src.m_activeSelf, m_tag = src.m_tag, m_layer = src.m_layer
            };
            Transform t = go.m_transform;
            t.m_localPosition = st.m_localPosition;
            t.m_localRotation = st.m_localRotation;
            t.m_localScale = st.m_localScale;
            if (parent is not null) {
                t.m_parent = parent;
                parent.m_children.Add(t);
            }
            map[src] = go;
            map[st] = t;
            pairs.Add((st, t));
            foreach (Component c in src.m_components) {
                if (c is Transform || c.m_destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)copy).m_enabled = b.m_enabled;
                Attach(go, copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in st.m_children) {
                if (!child.m_destroyed) CloneTree(child.m_gameObject, t, map, pairs);
            }
            return go;
        }

        // ---- field copying for Instantiate ----

        static readonly object s_keep = new object();
        static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, bool> s_structHasRefs = new Dictionary<Type, bool>();

        static FieldInfo[] Fields(Type type) {
            if (s_fields.TryGetValue(type, out FieldInfo[] found)) return found;
            var list = new List<FieldInfo>();
            for (Type t = type; t is not null && !IsEngineBase(t) && t != typeof(Transform); t = t.BaseType) {
                list.AddRange(t.GetFields(AllInstance));
            }
            found = list.ToArray();
            s_fields[type] = found;
            return found;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map) {
            // Every instance field is copied, including private fields without [SerializeField]
            // and [NonSerialized] fields. Unity's Instantiate copies only serialized fields and
            // leaves the rest at the values the new instance's constructor and initializers give.
            foreach (FieldInfo f in Fields(from.GetType())) {
                object v = CopyValue(f.GetValue(from), map);
                if (!ReferenceEquals(v, s_keep)) f.SetValue(to, v);
            }
        }

        // Value fields are copied; lists and arrays get new ones with remapped elements; objects of the
        // cloned hierarchy map to their clones; [Serializable] classes are copied; other references
        // (dictionaries, delegates...) are not copied, so the clone keeps its own (as Unity does).
        static object CopyValue(object v, Dictionary<object, object> map) {
            if (v is null) return null;
            if (v is Object uo) return map.TryGetValue(uo, out object m) ? m : uo;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
            if (t.IsArray) {
                var a = (Array)v;
                if (a.Rank != 1) return a.Clone();
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(Element(a.GetValue(i), map), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) nl.Add(Element(e, map));
                return nl;
            }
            if (t.IsValueType) {
                if (!StructHasRefs(t)) return v;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
                    f.SetValue(v, Element(f.GetValue(v), map));
                }
                return v;
            }
            if (IsSerializableClass(t)) {
                // A [Serializable] instance reached from two fields maps to one copy here, so the
                // clone's fields still share it. Unity's serializer, without [SerializeReference],
                // gives each field its own separate copy.
                if (map.TryGetValue(v, out object done)) return done;
                object n = RuntimeHelpers.GetUninitializedObject(t);
                map[v] = n;
                CopyFields(v, n, map);
                return n;
            }
            return s_keep;
        }

        // Unity's serializer leaves no serialized string, list, array, event or [Serializable] class
        // field null on a new component or asset: each gets an empty one.
        internal static void SerializedDefaults(object o, int depth) {
            foreach (FieldInfo f in Fields(o.GetType())) {
                Type t = f.FieldType;
                if (f.GetValue(o) is not null || f.IsInitOnly || f.IsNotSerialized) continue;
                if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                object v = null;
                if (t == typeof(string)) v = "";
                else if (t.IsArray && t.GetArrayRank() == 1) v = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
                else if (depth < 7 && !t.IsAbstract && !t.IsGenericTypeDefinition && !typeof(Object).IsAssignableFrom(t) &&
                         (IsSerializableClass(t) || t.Namespace == "UnityEngine.Events")) {
                    v = Activator.CreateInstance(t, true);
                    SerializedDefaults(v, depth + 1);
                }
                if (v is not null) f.SetValue(o, v);
            }
        }

        static object Element(object v, Dictionary<object, object> map) {
            object c = CopyValue(v, map);
            return ReferenceEquals(c, s_keep) ? v : c;
        }

        static bool IsSerializableClass(Type t) =>
            t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly &&
            !(t.Namespace ?? "").StartsWith("System") && !typeof(Delegate).IsAssignableFrom(t);

        static bool StructHasRefs(Type t) {
            if (s_structHasRefs.TryGetValue(t, out bool has)) return has;
            s_structHasRefs[t] = false;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
                Type ft = f.FieldType;
                if (ft.IsPrimitive || ft.IsEnum) continue;
                if (!ft.IsValueType || StructHasRefs(ft)) { has = true; break; }
            }
            s_structHasRefs[t] = has;
            return has;
        }
    }
}

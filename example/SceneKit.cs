// Host-side scene building: what a Unity scene or asset file would hold, made in code. Scenes, prefabs
// and art are not in the project, so the host builds the objects it needs and blank placeholders.
using System;
using System.Reflection;
using UnityEngine;

namespace Example {
    public static class SceneKit {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>A child object with one component, its engine-side references filled with blanks.</summary>
        public static T Make<T>(Transform parent, string name = null) where T : Component => Make<T>(parent, name, null);

        /// <summary>
        /// A child object built as a scene holds it: made inactive with the given engine components first,
        /// then the component, filled and set, so its Awake and OnEnable see the set values when it wakes.
        /// </summary>
        public static T Make<T>(Transform parent, string name, Action<T> set, params Type[] with) where T : Component {
            var go = new GameObject(name ?? typeof(T).Name);
            go.SetActive(false);
            // A child of a UI object is a UI object too.
            if (parent is RectTransform) go.AddComponent<RectTransform>();
            go.transform.SetParent(parent, false);
            foreach (Type t in with) if (go.GetComponent(t) == null) go.AddComponent(t);
            T c = go.GetComponent<T>() ?? go.AddComponent<T>();
            Fill(c);
            set?.Invoke(c);
            go.SetActive(true);
            return c;
        }

        /// <summary>A game asset (ScriptableObject) with the given private fields set and blank art.</summary>
        public static T Asset<T>(string name, params (string field, object value)[] values) where T : ScriptableObject {
            T so = ScriptableObject.CreateInstance<T>();
            so.name = name;
            foreach (var (field, value) in values) Set(so, field, value);
            Fill(so);
            return so;
        }

        /// <summary>Sets a field by name, private ones too, as the inspector would.</summary>
        public static void Set(object target, string field, object value) {
            for (Type t = target.GetType(); t != null; t = t.BaseType) {
                FieldInfo f = t.GetField(field, Fields | BindingFlags.DeclaredOnly);
                if (f != null) { f.SetValue(target, value); return; }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        /// <summary>
        /// Fills each empty reference of an engine or package type: objects, transforms and components
        /// become children, art and sound become blanks. Game scripts are left for the caller to place.
        /// </summary>
        public static void Fill(object target) {
            var owner = target as Component;
            for (Type t = target.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType) {
                foreach (FieldInfo f in t.GetFields(Fields | BindingFlags.DeclaredOnly)) {
                    Type ft = f.FieldType;
                    // Only what the inspector shows: public or [SerializeField], not hidden, of an engine type.
                    if (f.IsInitOnly || f.IsDefined(typeof(HideInInspector)) || !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    if (!typeof(UnityEngine.Object).IsAssignableFrom(ft) || ft.Assembly != typeof(GameObject).Assembly) continue;
                    if (f.GetValue(target) as UnityEngine.Object != null) continue;
                    object v = null;
                    if (ft == typeof(GameObject) && owner != null) v = Child(owner, f.Name).gameObject;
                    else if (typeof(Transform).IsAssignableFrom(ft) && owner != null) v = Child(owner, f.Name);
                    else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && owner != null) v = Child(owner, f.Name).gameObject.AddComponent(ft);
                    else if (!typeof(Component).IsAssignableFrom(ft) && ft != typeof(GameObject) && !ft.IsAbstract && ft.GetConstructor(Type.EmptyTypes) != null) {
                        var blank = (UnityEngine.Object)Activator.CreateInstance(ft);
                        blank.name = f.Name;
                        v = blank;
                    }
                    if (v != null) f.SetValue(target, v);
                }
            }
        }

        static Transform Child(Component owner, string name) {
            var go = new GameObject(name);
            if (owner.transform is RectTransform) go.AddComponent<RectTransform>();
            go.transform.SetParent(owner.transform, false);
            return go.transform;
        }
    }
}

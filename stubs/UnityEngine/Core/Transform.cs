// Stand-in for UnityEngine.Transform and RectTransform: a parent/child hierarchy with local position,
// rotation and scale, and the world values computed through it.
using System.Collections;
using System.Collections.Generic;
using static UnityEngine.CoreMath;

namespace UnityEngine {
    public enum Space { World = 0, Self = 1 }

    public class Transform : Component, IEnumerable {
        internal Vector3 m_localPosition;
        internal Quaternion m_localRotation = new Quaternion(0, 0, 0, 1);
        internal Vector3 m_localScale = new Vector3(1, 1, 1);
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get => m_localPosition; set => m_localPosition = value; }
        public Quaternion localRotation { get => m_localRotation; set => m_localRotation = value; }
        public Vector3 localScale { get => m_localScale; set => m_localScale = value; }

        public Vector3 position {
            get => m_parent is null ? m_localPosition : m_parent.TransformPoint(m_localPosition);
            set => m_localPosition = m_parent is null ? value : m_parent.InverseTransformPoint(value);
        }

        public Quaternion rotation {
            get => m_parent is null ? m_localRotation : QMul(m_parent.rotation, m_localRotation);
            set => m_localRotation = m_parent is null ? value : QMul(Inverse(m_parent.rotation), value);
        }

        public Vector3 lossyScale => m_parent is null ? m_localScale : Scale(m_parent.lossyScale, m_localScale);

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => m_localRotation.eulerAngles; set => m_localRotation = Quaternion.Euler(value); }

        public Vector3 forward {
            get => CoreMath.Rotate(rotation, V(0, 0, 1));
            set => rotation = LookRotation(value, V(0, 1, 0));
        }

        public Vector3 up {
            get => CoreMath.Rotate(rotation, V(0, 1, 0));
            set => rotation = FromTo(V(0, 1, 0), value);
        }

        public Vector3 right {
            get => CoreMath.Rotate(rotation, V(1, 0, 0));
            set => rotation = FromTo(V(1, 0, 0), value);
        }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation) {
            this.position = position;
            this.rotation = rotation;
        }

        // ---- hierarchy ----

        public Transform parent { get => m_parent; set => SetParent(value, true); }

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays) {
            if (ReferenceEquals(parent, m_parent)) return;
            for (Transform t = parent; t is not null; t = t.m_parent) {
                if (ReferenceEquals(t, this)) {
                    Debug.LogError("SetParent: a transform cannot become a child of itself or its children");
                    return;
                }
            }
            bool wasActive = m_gameObject.activeInHierarchy;
            Vector3 wp = position, ls = lossyScale;
            Quaternion wr = rotation;
            if (m_parent is not null) Engine.RemoveRef(m_parent.m_children, this);
            m_parent = parent;
            if (parent is not null) parent.m_children.Add(this);
            if (worldPositionStays) {
                position = wp;
                rotation = wr;
                m_localScale = parent is null ? ls : DivSafe(ls, parent.lossyScale);
            }
            Engine.ActiveChanged(m_gameObject, wasActive);
        }

        public Transform root {
            get {
                Transform t = this;
                while (t.m_parent is not null) t = t.m_parent;
                return t;
            }
        }

        public int childCount => m_children.Count;
        public Transform GetChild(int index) => m_children[index];

        public Transform Find(string n) {
            Transform t = this;
            foreach (string part in n.Split('/')) {
                Transform next = null;
                foreach (Transform c in t.m_children) {
                    if (c.name == part) { next = c; break; }
                }
                if (next is null) return null;
                t = next;
            }
            return t;
        }

        public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();

        // ---- space conversions ----

        public Vector3 TransformPoint(Vector3 p) {
            Vector3 v = Add(CoreMath.Rotate(m_localRotation, Scale(m_localScale, p)), m_localPosition);
            return m_parent is null ? v : m_parent.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p) {
            Vector3 v = m_parent is null ? p : m_parent.InverseTransformPoint(p);
            return DivSafe(CoreMath.Rotate(Inverse(m_localRotation), Sub(v, m_localPosition)), m_localScale);
        }

        public Vector3 TransformDirection(Vector3 d) => CoreMath.Rotate(rotation, d);
        public Vector3 InverseTransformDirection(Vector3 d) => CoreMath.Rotate(Inverse(rotation), d);

        // ---- motion ----

        public void LookAt(Transform target) => LookAt(target.position, V(0, 1, 0));
        public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);
        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, V(0, 1, 0));

        public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
            Vector3 dir = Sub(worldPosition, position);
            if (Length(dir) > 1e-6f) rotation = LookRotation(dir, worldUp);
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) m_localRotation = QMul(m_localRotation, q);
            else rotation = QMul(q, rotation);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self) =>
            Rotate(V(xAngle, yAngle, zAngle), relativeTo);

        public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self) {
            Quaternion q = AngleAxis(angle, axis);
            if (relativeTo == Space.Self) m_localRotation = QMul(m_localRotation, q);
            else rotation = QMul(q, rotation);
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) {
            position = Add(position, relativeTo == Space.Self ? TransformDirection(translation) : translation);
        }
    }

    public sealed class RectTransform : Transform {
        public Vector2 sizeDelta { get; set; }
        internal RectTransform() { }
    }
}

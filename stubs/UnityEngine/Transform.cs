// Stand-in for UnityEngine.Transform and RectTransform: a parent/child hierarchy with local position,
// rotation and scale, and the world values computed through it.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public enum Space { World = 0, Self = 1 }

    public class Transform : Component, IEnumerable {
        internal Vector3 m_localPosition;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get => m_localPosition; set => m_localPosition = value; }
        public Quaternion localRotation { get => m_localRotation; set => m_localRotation = KeepUnit(value); }
        public Vector3 localScale { get => m_localScale; set => m_localScale = value; }

        public Vector3 position {
            get => m_parent is null ? m_localPosition : m_parent.TransformPoint(m_localPosition);
            set => m_localPosition = m_parent is null ? value : m_parent.InverseTransformPoint(value);
        }

        public Quaternion rotation {
            get => m_parent is null ? m_localRotation : m_parent.rotation * m_localRotation;
            set => localRotation = m_parent is null ? value : Quaternion.Inverse(m_parent.rotation) * value;
        }

        public Vector3 lossyScale => m_parent is null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale);

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => m_localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public Vector3 forward {
            get => rotation * Vector3.forward;
            set => rotation = Look(value, Vector3.up);
        }

        public Vector3 up {
            get => rotation * Vector3.up;
            set => rotation = Quaternion.FromToRotation(Vector3.up, Unit(value));
        }

        public Vector3 right {
            get => rotation * Vector3.right;
            set => rotation = Quaternion.FromToRotation(Vector3.right, Unit(value));
        }

        // ---- hierarchy ----

        public Transform parent { get => m_parent; set => SetParent(value, true); }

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
            Vector3 v = m_localRotation * Vector3.Scale(m_localScale, p) + m_localPosition;
            return m_parent is null ? v : m_parent.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p) {
            Vector3 v = m_parent is null ? p : m_parent.InverseTransformPoint(p);
            return DivSafe(Quaternion.Inverse(m_localRotation) * (v - m_localPosition), m_localScale);
        }

        public Vector3 TransformDirection(Vector3 d) => rotation * d;

        // ---- motion ----

        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
        public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);

        public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
            Vector3 dir = worldPosition - position;
            if (dir.magnitude > 1e-6f) rotation = Look(dir, worldUp);
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotation = m_localRotation * q;
            else rotation = q * rotation;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self) =>
            Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo);

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) {
            position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
        }

        // ---- helpers ----

        // Quaternion.Inverse only undoes unit rotations, so stored rotations are kept unit: one more than
        // 1e-6 off (worn down by many Rotate calls, or not unit to begin with) is normalised, while unit
        // ones (Euler, LookRotation and their products are off by a few 1e-7) are stored as given.
        static Quaternion KeepUnit(Quaternion q) => Mathf.Abs(Quaternion.Dot(q, q) - 1f) > 1e-6f ? q.normalized : q;

        // Unit vector, or zero only for lengths up to 1e-12 (Vector3.normalized gives zero below 1e-5),
        // so the forward/up/right setters and LookAt still act on very short directions.
        static Vector3 Unit(Vector3 v) {
            float l = v.magnitude;
            return l > 1e-12f ? v * (1f / l) : Vector3.zero;
        }

        // Quaternion.LookRotation with up first made unit and at right angles to forward, so an up
        // nearly along forward still sets the roll; only a cross product of 1e-12 or less (or a zero
        // forward) falls back to LookRotation's own handling.
        static Quaternion Look(Vector3 forward, Vector3 up) {
            Vector3 f = Unit(forward);
            return Quaternion.LookRotation(f, Vector3.Cross(f, Unit(Vector3.Cross(up, f))));
        }

        // Component-wise division; a zero divisor gives 0.
        static Vector3 DivSafe(Vector3 a, Vector3 b) =>
            new Vector3(b.x != 0 ? a.x / b.x : 0, b.y != 0 ? a.y / b.y : 0, b.z != 0 ? a.z / b.z : 0);
    }

    public sealed class RectTransform : Transform {
        public Vector2 sizeDelta { get; set; }
        internal RectTransform() { }
    }
}

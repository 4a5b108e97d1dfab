// Stand-ins for Unity's physics types. No simulation: Physics.Raycast/Linecast test the enabled
// colliders of active objects (box, sphere; other colliders as a unit box) in world space; Rigidbody
// keeps velocity and mass and AddForce and its kin change velocity by Unity's ForceMode rules.
// Collision and ContactPoint are built by the host, which sends OnCollisionEnter/OnTriggerEnter itself.
using System;

namespace UnityEngine {
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1 }

    public struct LayerMask {
        int m_Mask;
        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };
    }

    public struct RaycastHit {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
    }

    public static class Physics {
        internal const int DefaultRaycastLayers = ~(1 << 2);

        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo,
                float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers,
                QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) {
            hitInfo = default;
            Vector3 dir = PhysicsMath.Unit(direction);
            if (dir == Vector3.zero) return false;
            bool found = false;
            foreach (GameObject go in Engine.s_objects.ToArray()) {
                if (go.m_destroyed || (layerMask & (1 << go.m_layer)) == 0 || !go.activeInHierarchy) continue;
                foreach (Component c in go.m_components) {
                    if (c is not Collider col || col.m_destroyed || !col.enabled) continue;
                    if (col.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore) continue;
                    if (!col.HitTest(origin, dir, out float dist, out Vector3 normal)) continue;
                    if (dist > maxDistance || (found && dist >= hitInfo.distance)) continue;
                    found = true;
                    hitInfo = new RaycastHit {
                        collider = col, distance = dist, normal = normal, point = origin + dir * dist
                    };
                }
            }
            return found;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo,
                int layerMask = DefaultRaycastLayers,
                QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) {
            Vector3 d = end - start;
            return Raycast(start, d, out hitInfo, d.magnitude, layerMask, queryTriggerInteraction);
        }
    }

    public class PhysicMaterial : Object {
        public PhysicMaterial() { }
    }

    public class Collider : Component {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public PhysicMaterial material { get; set; }
        public Rigidbody attachedRigidbody => m_gameObject?.GetComponentInParent<Rigidbody>(true);

        // Ray (unit dir, world space) against this collider; a ray starting inside does not hit.
        internal virtual bool HitTest(Vector3 origin, Vector3 dir, out float distance, out Vector3 normal) =>
            RaycastBox(Vector3.zero, Vector3.one, origin, dir, out distance, out normal);

        internal bool RaycastBox(Vector3 center, Vector3 size, Vector3 origin, Vector3 dir, out float distance, out Vector3 normal) {
            distance = 0f;
            normal = default;
            Transform t = transform;
            Vector3 o = t.InverseTransformPoint(origin);
            Vector3 d = t.InverseTransformPoint(origin + dir) - o;
            float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z };
            float[] lo = { center.x - size.x / 2, center.y - size.y / 2, center.z - size.z / 2 };
            float[] hi = { center.x + size.x / 2, center.y + size.y / 2, center.z + size.z / 2 };
            float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
            int axis = -1;
            float sign = 0f;
            for (int i = 0; i < 3; i++) {
                if (Math.Abs(dd[i]) < 1e-12f) {
                    if (oo[i] < lo[i] || oo[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - oo[i]) / dd[i], t2 = (hi[i] - oo[i]) / dd[i];
                float s = -1f;
                if (t1 > t2) { (t1, t2) = (t2, t1); s = 1f; }
                if (t1 > tNear) { tNear = t1; axis = i; sign = s; }
                if (t2 < tFar) tFar = t2;
            }
            if (axis < 0 || tNear > tFar || tNear < 0f) return false;
            distance = tNear;
            Vector3 n = axis == 0 ? new Vector3(sign, 0, 0) : axis == 1 ? new Vector3(0, sign, 0) : new Vector3(0, 0, sign);
            normal = t.TransformDirection(n).normalized;
            return true;
        }
    }

    public class BoxCollider : Collider {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);

        internal override bool HitTest(Vector3 origin, Vector3 dir, out float distance, out Vector3 normal) =>
            RaycastBox(center, size, origin, dir, out distance, out normal);
    }

    public class SphereCollider : Collider {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override bool HitTest(Vector3 origin, Vector3 dir, out float distance, out Vector3 normal) {
            distance = 0f;
            normal = default;
            Vector3 c = transform.TransformPoint(center);
            Vector3 s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            Vector3 oc = origin - c;
            float b = Vector3.Dot(oc, dir), cc = Vector3.Dot(oc, oc) - r * r;
            if (cc < 0f) return false;
            float disc = b * b - cc;
            if (disc < 0f) return false;
            float t = -b - (float)Math.Sqrt(disc);
            if (t < 0f) return false;
            distance = t;
            normal = PhysicsMath.Unit(origin + dir * t - c);
            return true;
        }
    }

    public class MeshCollider : Collider {
        public bool smoothSphereCollisions { get; set; }
    }

    public class Rigidbody : Component {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public bool isKinematic { get; set; }

        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        /// <summary>
        /// The rotation is written to the transform at once; Unity applies MoveRotation during the
        /// next physics step.
        /// </summary>
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;

        Vector3 Change(Vector3 f, ForceMode mode) {
            float m = Math.Max(mass, 1e-7f);
            switch (mode) {
                case ForceMode.Force: return f * (Time.fixedDeltaTime / m);
                case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
                case ForceMode.Impulse: return f * (1f / m);
                default: return f;
            }
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
            // Velocity changes at once, so reading it right after AddForce already shows the
            // change; Unity gathers the force and applies it in the next physics step.
            if (!isKinematic) velocity += Change(force, mode);
        }

        // No inertia tensor: torque changes angular velocity as force changes velocity.
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) {
            // Angular velocity is not capped here; Unity limits it to
            // Rigidbody.maxAngularVelocity.
            if (!isKinematic) angularVelocity += Change(torque, mode);
        }

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) {
            AddForce(force, mode);
            // Torque is taken about the transform position, while Unity takes it about the body's
            // centre of mass.
            AddTorque(Vector3.Cross(position - this.position, force), mode);
        }

        /// <summary>Pushes away from explosionPosition, falling off linearly to zero at explosionRadius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius,
                float upwardsModifier = 0f, ForceMode mode = ForceMode.Force) {
            Vector3 dir = position - explosionPosition;
            float dist = dir.magnitude;
            if (explosionRadius > 0f && dist > explosionRadius) return;
            float falloff = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
            dir = PhysicsMath.Unit(dir + new Vector3(0, upwardsModifier, 0));
            AddForce(dir * (explosionForce * falloff), mode);
        }
    }

    public class ConstantForce : Behaviour {
        /// <summary>
        /// The force is only stored: nothing adds it to a Rigidbody, while Unity's ConstantForce
        /// applies it on every physics step.
        /// </summary>
        public Vector3 force { get; set; }
    }

    public struct ContactPoint {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
    }

    /// <summary>Collision data; the host builds it and sends it with SendMessage("OnCollisionEnter", collision).</summary>
    public class Collision {
        Rigidbody m_rigidbody;
        GameObject m_gameObject;
        Transform m_transform;

        public Collider collider { get; set; }
        public Vector3 relativeVelocity { get; set; }
        public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
        public ContactPoint GetContact(int index) => contacts[index];

        public Rigidbody rigidbody {
            get => m_rigidbody ?? collider?.attachedRigidbody;
            set => m_rigidbody = value;
        }

        public GameObject gameObject {
            get => m_gameObject ?? (rigidbody is not null ? rigidbody.gameObject : collider?.gameObject);
            set => m_gameObject = value;
        }

        public Transform transform {
            get => m_transform ?? gameObject?.transform;
            set => m_transform = value;
        }
    }

    // Helper for this file only: unit vector, or zero only for lengths up to 1e-12 (Vector3.normalized
    // gives zero below 1e-5), so very short ray directions, tiny spheres and near-centre explosions
    // still get a direction.
    file static class PhysicsMath {
        public static Vector3 Unit(Vector3 v) {
            float l = v.magnitude;
            return l > 1e-12f ? v * (1f / l) : Vector3.zero;
        }
    }
}

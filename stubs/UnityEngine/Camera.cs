// Stand-in for Unity's Camera: nothing is rendered, but the projection maths between world,
// viewport and screen points is real (perspective, from the camera's transform), and
// Camera.main finds the main camera among the live cameras.
namespace UnityEngine {
    public class Camera : Behaviour {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;

        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => (float)pixelWidth / pixelHeight;

        // The first enabled camera on an active object tagged "MainCamera"; if there is none,
        // the first enabled camera on an active object (the stand-in's fallback).
        public static Camera main {
            get {
                Camera first = null;
                foreach (Camera c in FindObjectsOfType<Camera>()) {
                    if (!c.enabled) continue;
                    if (c.gameObject.CompareTag("MainCamera")) return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }

        // x, y: 0..1 across the view; z: distance in front of the camera in world units.
        public Vector3 WorldToViewportPoint(Vector3 position) {
            Transform t = transform;
            Vector3 d = position - t.position;
            float x = Vector3.Dot(d, t.right);
            float y = Vector3.Dot(d, t.up);
            float z = Vector3.Dot(d, t.forward);
            float halfHeight = z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float halfWidth = halfHeight * aspect;
            return new Vector3(0.5f + 0.5f * x / halfWidth, 0.5f + 0.5f * y / halfHeight, z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position) {
            Transform t = transform;
            float z = position.z;
            float halfHeight = z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float halfWidth = halfHeight * aspect;
            float x = (position.x - 0.5f) * 2f * halfWidth;
            float y = (position.y - 0.5f) * 2f * halfHeight;
            return t.position + t.right * x + t.up * y + t.forward * z;
        }
    }
}

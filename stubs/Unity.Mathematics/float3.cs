// Stand-in for Unity.Mathematics.float3 (small working replacement: component-wise float maths,
// the xy swizzle, conversions to and from UnityEngine.Vector3).

namespace Unity.Mathematics {
    public struct float3 {
        public float x;
        public float y;
        public float z;

        public static readonly float3 zero;

        public float3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float3(float2 xy, float z) { x = xy.x; y = xy.y; this.z = z; }
        public float3(float v) { x = v; y = v; z = v; }

        public float2 xy {
            get => new float2(x, y);
            set { x = value.x; y = value.y; }
        }

        public static implicit operator float3(float v) => new float3(v);
        public static implicit operator UnityEngine.Vector3(float3 v) => new UnityEngine.Vector3(v.x, v.y, v.z);
        public static implicit operator float3(UnityEngine.Vector3 v) => new float3(v.x, v.y, v.z);

        /// <summary>
        /// Unlike Unity.Mathematics, float3 has no - or / operators and no == here (Unity's ==
        /// returns a bool3).
        /// </summary>
        public static float3 operator +(float3 a, float3 b) => new float3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static float3 operator *(float3 a, float b) => new float3(a.x * b, a.y * b, a.z * b);
        public static float3 operator *(float a, float3 b) => new float3(a * b.x, a * b.y, a * b.z);
    }
}

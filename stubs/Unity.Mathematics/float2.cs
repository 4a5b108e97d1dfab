// Stand-in for Unity.Mathematics.float2 (small working replacement: component-wise float maths,
// conversion to UnityEngine.Vector2).

namespace Unity.Mathematics {
    public struct float2 {
        public float x;
        public float y;

        public static readonly float2 zero;

        public float2(float x, float y) { this.x = x; this.y = y; }
        public float2(float v) { x = v; y = v; }

        public static implicit operator float2(float v) => new float2(v);
        public static implicit operator UnityEngine.Vector2(float2 v) => new UnityEngine.Vector2(v.x, v.y);

        /// <summary>
        /// Unlike Unity.Mathematics, no == or != operator is defined here (Unity's return a bool2
        /// per component).
        /// </summary>
        public static float2 operator +(float2 a, float2 b) => new float2(a.x + b.x, a.y + b.y);
        public static float2 operator -(float2 a, float2 b) => new float2(a.x - b.x, a.y - b.y);
        public static float2 operator -(float2 a, float b) => new float2(a.x - b, a.y - b);
        public static float2 operator *(float2 a, float2 b) => new float2(a.x * b.x, a.y * b.y);
        public static float2 operator *(float2 a, float b) => new float2(a.x * b, a.y * b);
        public static float2 operator /(float2 a, float2 b) => new float2(a.x / b.x, a.y / b.y);
    }
}

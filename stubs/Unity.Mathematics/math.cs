// Stand-in for Unity.Mathematics.math (small working replacement: the functions the game calls).
using System;

#pragma warning disable CS8981 // lower-case type names, as in Unity.Mathematics

namespace Unity.Mathematics {
    public static class math {
        public static float abs(float x) => Math.Abs(x);
        public static float max(float x, float y) => x > y ? x : y;

        public static float saturate(float x) => x < 0f ? 0f : (x > 1f ? 1f : x);
        public static float2 saturate(float2 x) => new float2(saturate(x.x), saturate(x.y));

        public static float3 cross(float3 x, float3 y) {
            return new float3(x.y * y.z - x.z * y.y, x.z * y.x - x.x * y.z, x.x * y.y - x.y * y.x);
        }

        // As in Unity.Mathematics, a zero vector gives NaNs.
        public static float3 normalize(float3 x) {
            return 1f / MathF.Sqrt(x.x * x.x + x.y * x.y + x.z * x.z) * x;
        }
    }
}

// Stand-in for Unity.Mathematics.quaternion. The game only names it in a using alias, so this
// holds the value and nothing more.
#pragma warning disable CS8981 // lower-case type names, as in Unity.Mathematics

namespace Unity.Mathematics {
    public struct quaternion {
        public float4 value;

        public static readonly quaternion identity = new quaternion(0f, 0f, 0f, 1f);

        public quaternion(float x, float y, float z, float w) { value = new float4(x, y, z, w); }
    }
}

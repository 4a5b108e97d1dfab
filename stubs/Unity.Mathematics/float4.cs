// Stand-in for Unity.Mathematics.float4 (small working replacement: fields and the xy and zw
// swizzles).
namespace Unity.Mathematics {
    public struct float4 {
        public float x;
        public float y;
        public float z;
        public float w;

        public static readonly float4 zero;

        public float4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public float2 xy {
            get => new float2(x, y);
            set { x = value.x; y = value.y; }
        }

        public float2 zw {
            get => new float2(z, w);
            set { z = value.x; w = value.y; }
        }
    }
}

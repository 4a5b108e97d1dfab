// Stand-in for UnityEngine.Random (small working replacement over System.Random; InitState
// gives a repeatable sequence).
using System;

namespace UnityEngine {
    public static class Random {
        static System.Random s_Rng = new System.Random();

        public static void InitState(int seed) { s_Rng = new System.Random(seed); }

        // 0..1, both ends included.
        public static float value => s_Rng.Next(0, 0x1000001) / (float)0x1000000;

        // min..max, both ends included.
        public static float Range(float minInclusive, float maxInclusive) {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }

        // min..max-1; returns min when they are equal. With max below min, gives max+1..min.
        public static int Range(int minInclusive, int maxExclusive) {
            if (minInclusive < maxExclusive) return minInclusive + (int)(s_Rng.NextInt64((long)maxExclusive - minInclusive));
            if (minInclusive == maxExclusive) return minInclusive;
            return minInclusive - (int)(s_Rng.NextInt64((long)minInclusive - maxExclusive));
        }

        public static Vector3 onUnitSphere {
            get {
                float z = Range(-1f, 1f);
                float angle = (float)(s_Rng.NextDouble() * 2.0 * Math.PI);
                float r = MathF.Sqrt(Mathf.Max(0f, 1f - z * z));
                return new Vector3(r * MathF.Cos(angle), r * MathF.Sin(angle), z);
            }
        }

        public static Vector3 insideUnitSphere => onUnitSphere * MathF.Cbrt(value);

        public static Vector2 insideUnitCircle {
            get {
                float angle = (float)(s_Rng.NextDouble() * 2.0 * Math.PI);
                float r = MathF.Sqrt(value);
                return new Vector2(r * MathF.Cos(angle), r * MathF.Sin(angle));
            }
        }

        // A uniformly distributed rotation.
        public static Quaternion rotation {
            get {
                double u1 = s_Rng.NextDouble(), u2 = s_Rng.NextDouble() * 2.0 * Math.PI, u3 = s_Rng.NextDouble() * 2.0 * Math.PI;
                double a = Math.Sqrt(1.0 - u1), b = Math.Sqrt(u1);
                return new Quaternion((float)(a * Math.Sin(u2)), (float)(a * Math.Cos(u2)), (float)(b * Math.Sin(u3)), (float)(b * Math.Cos(u3)));
            }
        }
    }
}

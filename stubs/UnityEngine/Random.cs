// Stand-in for UnityEngine.Random (small working replacement over System.Random; InitState
// gives a repeatable sequence).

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
    }
}

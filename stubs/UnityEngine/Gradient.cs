// Stand-in for UnityEngine.Gradient, GradientColorKey and GradientAlphaKey (small working
// replacement: colour and alpha keys blended linearly, clamped at the ends).
using System;

namespace UnityEngine {
    public struct GradientColorKey {
        public Color color;
        public float time;

        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    public struct GradientAlphaKey {
        public float alpha;
        public float time;

        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    [System.Serializable]
    public class Gradient {
        GradientColorKey[] m_ColorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        GradientAlphaKey[] m_AlphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public GradientColorKey[] colorKeys {
            get => (GradientColorKey[])m_ColorKeys.Clone();
            set {
                // Any number of keys is kept; Unity allows at most eight colour keys and eight
                // alpha keys per gradient.
                var sorted = (GradientColorKey[])value.Clone();
                Array.Sort(sorted, (p, q) => p.time.CompareTo(q.time));
                m_ColorKeys = sorted;
            }
        }

        public GradientAlphaKey[] alphaKeys {
            get => (GradientAlphaKey[])m_AlphaKeys.Clone();
            set {
                var sorted = (GradientAlphaKey[])value.Clone();
                Array.Sort(sorted, (p, q) => p.time.CompareTo(q.time));
                m_AlphaKeys = sorted;
            }
        }

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys) {
            this.colorKeys = colorKeys;
            this.alphaKeys = alphaKeys;
        }

        public Color Evaluate(float time) {
            Color c = Sample(m_ColorKeys, time, k => k.time, k => k.color, Color.LerpUnclamped, Color.white);
            float alpha = Sample(m_AlphaKeys, time, k => k.time, k => k.alpha, Mathf.LerpUnclamped, 1f);
            return new Color(c.r, c.g, c.b, alpha);
        }

        // The keys' value at time: the first or last key's outside them, else blended between the two
        // keys around it; none gives the default.
        static V Sample<K, V>(K[] keys, float time, Func<K, float> timeOf, Func<K, V> valueOf, Func<V, V, float, V> lerp, V none) {
            if (keys.Length == 0) return none;
            if (time <= timeOf(keys[0])) return valueOf(keys[0]);
            if (time >= timeOf(keys[keys.Length - 1])) return valueOf(keys[keys.Length - 1]);
            int i = 0;
            while (time > timeOf(keys[i + 1])) i++;
            float t = Mathf.InverseLerp(timeOf(keys[i]), timeOf(keys[i + 1]), time);
            return lerp(valueOf(keys[i]), valueOf(keys[i + 1]), t);
        }
    }
}

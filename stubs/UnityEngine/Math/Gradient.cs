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
            Color c = Color.white;
            var ck = m_ColorKeys;
            if (ck.Length > 0) {
                if (time <= ck[0].time) c = ck[0].color;
                else if (time >= ck[ck.Length - 1].time) c = ck[ck.Length - 1].color;
                else {
                    int i = 0;
                    while (time > ck[i + 1].time) i++;
                    float t = Mathf.InverseLerp(ck[i].time, ck[i + 1].time, time);
                    c = Color.LerpUnclamped(ck[i].color, ck[i + 1].color, t);
                }
            }
            float alpha = 1f;
            var ak = m_AlphaKeys;
            if (ak.Length > 0) {
                if (time <= ak[0].time) alpha = ak[0].alpha;
                else if (time >= ak[ak.Length - 1].time) alpha = ak[ak.Length - 1].alpha;
                else {
                    int i = 0;
                    while (time > ak[i + 1].time) i++;
                    float t = Mathf.InverseLerp(ak[i].time, ak[i + 1].time, time);
                    alpha = Mathf.LerpUnclamped(ak[i].alpha, ak[i + 1].alpha, t);
                }
            }
            return new Color(c.r, c.g, c.b, alpha);
        }
    }
}

// Stand-in for UnityEngine.AnimationCurve, Keyframe and WrapMode (small working replacement:
// Hermite evaluation between keys with their tangents; wrap modes Clamp, Loop and PingPong).
using System;

namespace UnityEngine {
    /// <summary>
    /// Unity's WrapMode also has Once and Clamp, which are absent here; Evaluate clamps for every
    /// mode other than Loop and PingPong.
    /// </summary>
    public enum WrapMode {
        Default = 0,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8,
    }

    /// <summary>
    /// Unlike Unity's Keyframe, no tangent weights or weighted mode are kept, so every segment in
    /// Evaluate is an unweighted cubic Hermite.
    /// </summary>
    public struct Keyframe {
        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }

        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

        public Keyframe(float time, float value, float inTangent, float outTangent) {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    [System.Serializable]
    public class AnimationCurve {
        Keyframe[] m_Keys;

        public AnimationCurve() { m_Keys = new Keyframe[0]; }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public WrapMode preWrapMode { get; set; } = WrapMode.ClampForever;
        public WrapMode postWrapMode { get; set; } = WrapMode.ClampForever;

        // A copy of the keys, kept sorted by time.
        public Keyframe[] keys {
            get => (Keyframe[])m_Keys.Clone();
            set {
                var sorted = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
                Array.Sort(sorted, (p, q) => p.time.CompareTo(q.time));
                m_Keys = sorted;
            }
        }

        public float Evaluate(float time) {
            int count = m_Keys.Length;
            if (count == 0) return 0f;
            if (count == 1) return m_Keys[0].value;

            Keyframe first = m_Keys[0];
            Keyframe last = m_Keys[count - 1];
            float span = last.time - first.time;
            if (time < first.time) {
                if (span <= 0f || !Wraps(preWrapMode)) return first.value;
                time = Wrap(time, first.time, span, preWrapMode);
            } else if (time > last.time) {
                if (span <= 0f || !Wraps(postWrapMode)) return last.value;
                time = Wrap(time, first.time, span, postWrapMode);
            }

            int i = 0;
            while (i < count - 2 && time > m_Keys[i + 1].time) i++;
            return Hermite(m_Keys[i], m_Keys[i + 1], time);
        }

        static bool Wraps(WrapMode mode) => mode == WrapMode.Loop || mode == WrapMode.PingPong;

        static float Wrap(float time, float start, float span, WrapMode mode) {
            if (mode == WrapMode.Loop) return start + Mathf.Repeat(time - start, span);
            return start + Mathf.PingPong(time - start, span);
        }

        static float Hermite(Keyframe k0, Keyframe k1, float time) {
            float dt = k1.time - k0.time;
            if (dt <= 0f) return k1.value;
            // An infinite tangent means a stepped key: the value holds until the next key.
            if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
            float s = (time - k0.time) / dt;
            float s2 = s * s;
            float s3 = s2 * s;
            float h00 = 2f * s3 - 3f * s2 + 1f;
            float h10 = s3 - 2f * s2 + s;
            float h01 = -2f * s3 + 3f * s2;
            float h11 = s3 - s2;
            return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
        }
    }
}

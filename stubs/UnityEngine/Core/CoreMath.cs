// Stand-in helper (not Unity API): the few vector and quaternion operations the engine stand-in's
// Transform and Physics need, kept here so they only rely on the Vector3/Quaternion fields and constructors.
using System;

namespace UnityEngine {
    internal static class CoreMath {
        public static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);
        public static Vector3 Add(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 Sub(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 Mul(Vector3 a, float s) => new Vector3(a.x * s, a.y * s, a.z * s);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static float Length(Vector3 a) => (float)Math.Sqrt(Dot(a, a));
        public static float MaxAbs(Vector3 a) => Math.Max(Math.Abs(a.x), Math.Max(Math.Abs(a.y), Math.Abs(a.z)));

        public static Vector3 Cross(Vector3 a, Vector3 b) =>
            new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        public static Vector3 Normalize(Vector3 a) {
            float l = Length(a);
            return l > 1e-12f ? Mul(a, 1f / l) : new Vector3(0, 0, 0);
        }

        /// <summary>Component-wise division; a zero divisor gives 0.</summary>
        public static Vector3 DivSafe(Vector3 a, Vector3 b) =>
            new Vector3(b.x != 0 ? a.x / b.x : 0, b.y != 0 ? a.y / b.y : 0, b.z != 0 ? a.z / b.z : 0);

        public static Quaternion Identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion QMul(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 Rotate(Quaternion q, Vector3 v) {
            var u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Mul(Cross(u, v), 2f);
            return Add(Add(v, Mul(t, q.w)), Cross(u, t));
        }

        public static Quaternion Inverse(Quaternion q) {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            if (n < 1e-12f) return Identity;
            return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
        }

        public static Quaternion AngleAxis(float degrees, Vector3 axis) {
            axis = Normalize(axis);
            double half = degrees * Math.PI / 360.0;
            float s = (float)Math.Sin(half);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        public static Quaternion FromTo(Vector3 from, Vector3 to) {
            from = Normalize(from);
            to = Normalize(to);
            float d = Dot(from, to);
            if (d >= 1f - 1e-6f) return Identity;
            if (d <= -1f + 1e-6f) {
                Vector3 axis = Cross(V(1, 0, 0), from);
                if (Length(axis) < 1e-6f) axis = Cross(V(0, 1, 0), from);
                return AngleAxis(180f, axis);
            }
            Vector3 c = Cross(from, to);
            return Norm(new Quaternion(c.x, c.y, c.z, 1f + d));
        }

        public static Quaternion Norm(Quaternion q) {
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return n < 1e-12f ? Identity : new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }

        /// <summary>Rotation whose forward (z) is along forward and whose up is as close to up as possible.</summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 up) {
            Vector3 f = Normalize(forward);
            if (Length(f) < 1e-6f) return Identity;
            Vector3 r = Normalize(Cross(up, f));
            if (Length(r) < 1e-6f) return FromTo(V(0, 0, 1), f);
            Vector3 u = Cross(f, r);
            float m00 = r.x, m01 = u.x, m02 = f.x;
            float m10 = r.y, m11 = u.y, m12 = f.y;
            float m20 = r.z, m21 = u.z, m22 = f.z;
            float trace = m00 + m11 + m22;
            if (trace > 0) {
                float s = (float)Math.Sqrt(trace + 1f) * 2f;
                return Norm(new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s));
            }
            if (m00 > m11 && m00 > m22) {
                float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
                return Norm(new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s));
            }
            if (m11 > m22) {
                float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
                return Norm(new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s));
            }
            float s2 = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
            return Norm(new Quaternion((m02 + m20) / s2, (m12 + m21) / s2, 0.25f * s2, (m10 - m01) / s2));
        }
    }
}

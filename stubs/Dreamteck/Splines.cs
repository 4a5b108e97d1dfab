// Small working replacement for Dreamteck Splines: a SplineComputer holds its points (in its own
// local space); the spline is taken as the polyline through them. GetPoint reads a point,
// SetPointPosition moves one and Project finds the nearest point of the polyline with its
// direction.
using UnityEngine;

namespace Dreamteck.Splines {
    public struct SplinePoint {
        public Vector3 position;

        public SplinePoint(Vector3 position) {
            this.position = position;
        }
    }

    public class SplineSample {
        public Vector3 position;
        public Vector3 forward;

        public SplineSample() {
        }

        public SplineSample(Vector3 position, Vector3 forward) {
            this.position = position;
            this.forward = forward;
        }
    }

    public class SplineComputer : MonoBehaviour {
        public enum Space { World }

        [SerializeField] private SplinePoint[] points = new SplinePoint[0];

        /// <summary>Replaces the points; World points are stored relative to this transform.</summary>
        public void SetPoints(SplinePoint[] newPoints, Space space = Space.World) {
            points = new SplinePoint[newPoints.Length];
            for (int i = 0; i < newPoints.Length; i++) {
                points[i] = newPoints[i];
                if (space == Space.World) {
                    points[i].position = transform.InverseTransformPoint(newPoints[i].position);
                }
            }
        }

        /// <summary>Moves one point; a World position is stored relative to this transform.</summary>
        public void SetPointPosition(int index, Vector3 position, Space space = Space.World) {
            points[index].position = space == Space.World ? transform.InverseTransformPoint(position) : position;
        }

        public SplinePoint GetPoint(int index, Space space = Space.World) {
            SplinePoint point = points[index];
            if (space == Space.World) {
                point.position = transform.TransformPoint(point.position);
            }
            return point;
        }

        /// <summary>
        /// The point of the polyline (world space) nearest to the given point, limited to the part
        /// between the percents from and to; forward is the direction of the segment it lies on.
        /// </summary>
        public SplineSample Project(Vector3 point, double from = 0.0, double to = 1.0) {
            int n = points.Length;
            if (n == 0) {
                return new SplineSample(transform.position, transform.forward);
            }
            if (n == 1) {
                return new SplineSample(GetPoint(0).position, transform.forward);
            }
            from = System.Math.Clamp(from, 0.0, 1.0);
            to = System.Math.Clamp(to, 0.0, 1.0);
            if (from > to) {
                (from, to) = (to, from);
            }

            SplineSample best = null; // always set: the clamped range covers part of some segment
            float bestDistance = float.MaxValue;
            int segments = n - 1;
            for (int i = 0; i < segments; i++) {
                // This segment covers percents [i / segments, (i + 1) / segments].
                double tMin = System.Math.Max(0.0, from * segments - i);
                double tMax = System.Math.Min(1.0, to * segments - i);
                if (tMin > tMax) {
                    continue;
                }

                Vector3 a = GetPoint(i).position;
                Vector3 b = GetPoint(i + 1).position;
                Vector3 ab = b - a;
                float lengthSquared = Vector3.Dot(ab, ab);
                double t = lengthSquared > 0f ? Vector3.Dot(point - a, ab) / lengthSquared : 0.0;
                t = System.Math.Clamp(t, tMin, tMax);

                Vector3 onSegment = a + ab * (float)t;
                float distance = Vector3.Distance(point, onSegment);
                if (distance < bestDistance) {
                    bestDistance = distance;
                    Vector3 forward = lengthSquared > 0f ? ab.normalized : transform.forward;
                    best = new SplineSample(onSegment, forward);
                }
            }

            return best;
        }
    }
}

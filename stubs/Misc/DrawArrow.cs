// Stand-in for the DrawArrow gizmo helper: gizmos are not drawn here, so ForGizmo does nothing.
using UnityEngine;

public static class DrawArrow {
    public static void ForGizmo(Vector3 pos, Vector3 direction, float arrowHeadLength = 0.25f, float arrowHeadAngle = 20.0f) {
    }
}

using DG.Tweening;
using HauntedPSX.RenderPipelines.PSX.Runtime;
using UnityEngine;

/// <summary>
/// Keeps "source" on the segment between pointStart and pointEnd, at the point nearest the main
/// camera. This way a long emitter, such as a lane, sounds as close as the listener gets to it.
/// </summary>
public class Audio_PositionOnLine : MonoBehaviour
{
    public Transform source;
    public Transform pointStart;
    public Transform pointEnd;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //positions SFX on the line at the point closest to the camera
        source.position = GetClosestPointOnFiniteLine(Camera.main.transform.position, this.pointStart.position, this.pointEnd.position);
    }

    /// <summary>
    /// Projects the point onto the segment and clamps it to the ends. Example: start (0,0,0), end
    /// (10,0,0) and camera (3,5,0) give (3,0,0). A camera at (-2,5,0) clamps to the start. A
    /// zero-length segment always returns line_start.
    /// </summary>
    Vector3 GetClosestPointOnFiniteLine(Vector3 point, Vector3 line_start, Vector3 line_end)
    {
        Vector3 line_direction = line_end - line_start;
        float line_length = line_direction.magnitude;
        line_direction.Normalize();
        float project_length = Mathf.Clamp(Vector3.Dot(point - line_start, line_direction), 0f, line_length);
        return line_start + line_direction * project_length;
    }

}

/*
 * Each late update, optionally rescales a target so a sphere of sourceRadiusMeters keeps a fixed
 * radius on screen, then turns the target to face the camera. The size is measured by projecting
 * two points, the target centre and a point one radius along the camera's up axis. Their vertical
 * pixel gap, taken as a fraction of screen height, is the on-screen radius.
 */
using Unity.Mathematics;
using UnityEngine;
using static Unity.Mathematics.math;
using MathQuaternion = Unity.Mathematics.quaternion;

public class FaceCameraMainComponent : MonoBehaviour
{
    public Transform targetTransform;
    public bool constrainUp = true;

    public bool fixedSizeOnScreenEnabled = true;
    public bool fixedSizeOnScreenOnlyScaleUpEnabled = true;
    [SerializeField]
    private Camera camera;
    public float sourceRadiusMeters = 1f;
    [Range(0f, 1f)]
    public float destinationRadiusNDC = 0.125f;
    private void Start()
    {
        camera = Camera.main;
    }
    void LateUpdate()
    {
        if (camera == null)
        {
            camera = Camera.main;
        }

        if (fixedSizeOnScreenEnabled)
        {
            float3 targetCentreWorld = targetTransform.position;
            float3 targetToNormeWorld = (float3)camera.transform.up * sourceRadiusMeters + targetCentreWorld;

            float3 targetCentreScreenPx = camera.WorldToScreenPoint(targetCentreWorld);
            // Example: a 60 px gap on a 1080 px tall screen gives about 0.056. With
            // destinationRadiusNDC 0.125, the scale factor comes out near 2.25.
            float targetYCentreToNormeScreenNDC = abs(camera.WorldToScreenPoint(targetToNormeWorld).y - targetCentreScreenPx.y) / camera.pixelHeight;

            // A gap of 0.001 or less, or a target not beyond the near plane, gives 0. This avoids
            // dividing by a size near zero.
            float scaleFactor =
                (targetYCentreToNormeScreenNDC > 0.001f && targetCentreScreenPx.z > camera.nearClipPlane)
                    ? destinationRadiusNDC / targetYCentreToNormeScreenNDC
                    : 0f;
            // With scale-up-only on, the factor never drops below 1, so the 0 case above leaves
            // the target at scale 1 instead of hiding it.
            scaleFactor = fixedSizeOnScreenOnlyScaleUpEnabled ? max(1f, scaleFactor) : scaleFactor;

            targetTransform.localScale = (float3)scaleFactor;
        }

        // Compute look-at rotation matrix wotr.
        float3 newLocalForward = camera.transform.position - targetTransform.position;
        // With constrainUp on, the vertical part is dropped so the target only turns about the
        // vertical axis toward the camera.
        newLocalForward.y = constrainUp ? 0f : newLocalForward.y;
        newLocalForward = normalize(newLocalForward);
        float3 newLocalUp = new float3(0f, 1f, 0f);
        // Right and up are rebuilt from world up and the new forward, so the three axes stay at
        // right angles to one another.
        float3 newLocalRight = normalize(cross(newLocalUp, newLocalForward));
        newLocalUp = cross(newLocalForward, newLocalRight);
        targetTransform.rotation = Quaternion.LookRotation(newLocalForward, newLocalUp);
    }
}

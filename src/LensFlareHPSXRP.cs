/*
 * Screen-space lens flare driven from a world source object. Each LateUpdate checks that the
 * source is inside the camera view and unblocked. It then lays the flare objects on a line from
 * the source toward a point ahead of the camera's center and tweens flareParent's scale to 1 when
 * visible or 0 otherwise. Size and color come from sizeCurve and colorGradient by flare index,
 * once in Start and, with sizeColorEveryFrame, every frame with the view-angle factor.
 */
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;
using DG.Tweening;

public class LensFlareHPSXRP : MonoBehaviour
{
    public bool debug;

    [Header("Controls")]
    [Tooltip("Copy the position of the Camera. Flare Parent should be offset in the prefab hierarchy if used.")]
    public bool followCamera = true;
    [Tooltip("Enable or disable the flare components")]
    public bool enableSource = true;
    /// <summary>
    /// -1 leaves positions unrounded; 0 to 4 rounds them to that many decimals before use.
    /// </summary>
    [Range(-1, 4)] public int floatPrecision = -1;
    [Tooltip("The time it takes for the flares to shink/grow when occluded")]
    public float occludeTime = 0.125f;

    [Header("Flare Controls")]
    [Tooltip("How far out from the camera the center point should be. Increase when Flares originate farther away.")]
    public float cameraLensOffset = 20.0f;
    [Tooltip("How far the Flare line will extend through the center point.")]
    public float flareLineLengthMult = 1.0f;
    [Tooltip("Global alpha multiplier for all flares")]
    [Range(0,1)] public float alphaMult = 1;
    [Tooltip("Curve Determining the apparent scale of the flare objects on screen. Changes DestinationRadiusNDC on the FaceCameraMainComponent. Values should be from 0-1.")]
    public AnimationCurve sizeCurve = new AnimationCurve();

    Camera mainCam;
    bool sourceActive;

    [Tooltip("Mask for occlusion detection")]
    public LayerMask raycastMask;
    [Tooltip("Curve determining the color and alpha of the flare objects.")]
    public Gradient colorGradient;
    [Tooltip("Update Flare size and color each frame")]
    public bool sizeColorEveryFrame = false;

    public GameObject source;
    public GameObject flareParent;
    public List<GameObject> flareList;
    /// <summary>
    /// Kept index-aligned with flareList, with null where a flare has no Renderer.
    /// </summary>
    [SerializeField] List<Renderer> flareRenderers;

    [Header("View Angle")]
    public bool viewAngleToAlpha = true;
    public float minAngle = 0.95f;
    /// <summary>
    /// Same -1 convention as floatPrecision, applied to the view factor.
    /// </summary>
    [Range(-1, 4)] public int viewPrecision = -1;
    public AnimationCurve viewCurve;

    void Start()
    {
        mainCam = Camera.main;

        // Rebuilt in Start so its entries line up with flareList by index.
        flareRenderers.Clear();
        for (int i = 0; i < flareList.Count; i++)
        {
            Renderer rend = flareList[i].GetComponent<Renderer>();
            if (rend)
                flareRenderers.Add(rend);
            else
                flareRenderers.Add(null);
        }

        for (int i = 0; i < flareList.Count; i++)
        {
            // The initial pass uses a view factor of 1, so colors start at the gradient's alpha
            // times alphaMult.
            SetSizeColor(i, 1);
        }
    }

    void LateUpdate()
    {
        // Starts from enableSource and is cleared below when the source is off screen or blocked.
        sourceActive = enableSource;

        if (followCamera)
            transform.position = mainCam.transform.position;

        if (enableSource)
        {
            Vector3 sourcePos = source.transform.position;
            // Point cameraLensOffset units in front of the viewport center; the flare line runs
            // from the source through it.
            Vector3 centerPoint = mainCam.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, cameraLensOffset));

            if (floatPrecision > -1)
            {
                sourcePos = HelperMethods.RoundVector(sourcePos, floatPrecision);
                centerPoint = HelperMethods.RoundVector(centerPoint, floatPrecision);
            }

            Vector3 newVec = mainCam.WorldToViewportPoint(sourcePos);
            // Counts as visible only when in front of the camera and strictly inside the viewport,
            // edges excluded.
            if (newVec.z > 0 && newVec.x > 0 && newVec.y > 0 && newVec.x < 1 && newVec.y < 1)
            {
                RaycastHit hit;
                // Any non-trigger hit on raycastMask between source and camera counts as
                // occlusion.
                if (Physics.Linecast(sourcePos, mainCam.transform.position, out hit, raycastMask, UnityEngine.QueryTriggerInteraction.Ignore))
                {
                    sourceActive = false;
                    if (debug)
                    {
                        Debug.DrawLine(sourcePos, mainCam.transform.position);
                        Debug.Log("Occluded: " + hit.collider.gameObject.name);
                    }
                }
                else
                {
                    float dist = Vector3.Distance(sourcePos, centerPoint);
                    // (i * stepSize) / dist reduces to i / count. With four flares and
                    // flareLineLengthMult 1, they sit at 0, 0.25, 0.5 and 0.75 of the way to
                    // centerPoint. A multiplier of 2 gives 0, 0.5, 1 and 1.5, which goes past it.
                    float stepSize = dist / flareList.Count;

                    // View Angle Dot
                    float viewDot = 1;
                    if (viewAngleToAlpha)
                    {
                        // Uses the unrounded source position; the dot is 1 when the camera looks
                        // straight at the source.
                        Vector3 delta = this.source.transform.position - mainCam.transform.position;
                        viewDot = Vector3.Dot(mainCam.transform.forward, delta.normalized);
                        // The dot and the range minAngle to 1 go to NormalizeValue.Normalize, and
                        // its result through viewCurve.
                        viewDot = viewCurve.Evaluate(NormalizeValue.Normalize(viewDot, minAngle, 1));

                        if (viewPrecision > -1)
                        {
                            viewDot = HelperMethods.RoundFloat(viewDot, viewPrecision);
                        }
                    }

                    for (int i = 0; i < flareList.Count; i++)
                    {
                        Vector3 dest = GetPointOnLine(sourcePos, centerPoint, ((i * stepSize) / dist) * flareLineLengthMult);
                        flareList[i].transform.position = dest;

                        if (sizeColorEveryFrame)
                        {
                            SetSizeColor(i, viewDot);
                        }
                    }
                }
            }
            else
            {
                sourceActive = false;
            }
        }

        if (sourceActive)
        {
            // A new linear scale tween starts every frame toward 1 or 0, so a state change shows
            // or hides the flares over occludeTime.
            flareParent.transform.DOScale(1, occludeTime).SetEase(Ease.Linear);
        }
        else
        {
            flareParent.transform.DOScale(0, occludeTime).SetEase(Ease.Linear);
        }
    }

    Vector3 GetPointOnLine(Vector3 x, Vector3 y, float normalizedDistance)
    {
        return x + (y - x) * normalizedDistance;
    }

    void SetSizeColor(int i, float viewDot)
    {
        // i / count never reaches 1: four flares sample 0, 0.25, 0.5 and 0.75 of the gradient and
        // size curve.
        float normalized = (float)i / flareList.Count;
        MaterialPropertyBlock block = new MaterialPropertyBlock();
        Renderer rend = flareRenderers[i];
        if (rend)
        {
            rend.GetPropertyBlock(block);
            Color col = colorGradient.Evaluate(normalized);
            // Alpha is scaled by the global alphaMult and the view-angle factor.
            col.a *= alphaMult * viewDot;
            block.SetColor("_MainColor", col);
            rend.SetPropertyBlock(block);
        }
        // Each flare needs a FaceCameraMainComponent; the size curve value sets its
        // destinationRadiusNDC.
        flareList[i].GetComponent<FaceCameraMainComponent>().destinationRadiusNDC = sizeCurve.Evaluate(normalized);
    }
}

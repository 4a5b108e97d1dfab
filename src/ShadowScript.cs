/*
 * In LateUpdate, after movement, places a shadow object on the surface below a ray origin and
 * scales it down as the hit distance grows. Non-ball shadows cast straight down in world space.
 * Ball shadows cast along the origin's negative up, always align to the surface normal, and read
 * magnetStrength from a LaneMagnet surface. On a miss the renderer is hidden and distance becomes
 * infinite. surfaceTag and surfaceMagnetStrength are public and set here.
 */
using UnityEngine;

public class ShadowScript : MonoBehaviour {

    Vector3 normal;
    Transform t;

    public string surfaceTag;

    public float surfaceMagnetStrength;

    public float distance = 1000f;

    public float maxDistance = 6f;

    public Vector3 offset = new Vector3(0f, .1f, 0f);

    public bool useSurfaceUp = true;

    public RaycastHit hit;

    public Renderer shadowRend;
    public Transform shadowTransform;

    public Transform lightSource;
    public float maxDistLight = 10f;

    private MaterialPropertyBlock _propBlock;

    GameManager gm;

    [Header("Scale")]
    public float minScale;
    public float maxScale = 1f;

    public float scaleOffset = 0f;

    public float minStretch = 0.5f;
    public float maxStretch = 2f;

    [Header("Distance")]
    public float minDistLight;

    [Header("Layer")]
    public LayerMask mask;

    public Transform rayOrigin;

    public bool ballShadow;

    // Start is called before the first frame update
    void Start() {

        t = transform;

        _propBlock = new MaterialPropertyBlock();

        if (lightSource == null) {
            lightSource = transform;
        }

        shadowRend.GetPropertyBlock(_propBlock);

        gm = GameManager.Instance;
    }

    private void LateUpdate() {
        GetRaycastInfo();

        ShadowDistance();
    }

    void GetRaycastInfo() {

        if (!ballShadow) {

            if (Physics.Raycast(rayOrigin.position, Vector3.down, out hit, float.PositiveInfinity, mask)) {
                shadowRend.enabled = true;
                normal = hit.normal;
                distance = hit.distance;

                //Sets the shadow to be perfectly parallel to the surface it's on
                if (useSurfaceUp)
                    t.up = normal;

                t.position = hit.point;
                // Subtracting offset.y times down raises the shadow by offset.y along world up,
                // lifting it off the surface.
                t.position -= offset.y * Vector3.down;

                surfaceTag = hit.collider.tag;
            }
            else {
                shadowRend.enabled = false;
                distance = Mathf.Infinity;
                surfaceTag = "";
            }
        }
        else {
            if (Physics.Raycast(rayOrigin.position, -rayOrigin.up, out hit, float.PositiveInfinity, mask)) {

                shadowRend.enabled = true;

                normal = hit.normal;
                distance = hit.distance;

                //Sets the shadow to be perfectly parallel to the surface it's on
                t.up = normal;

                t.position = hit.point;

                // Here the lift follows the surface normal, so on a slope the shadow rises off the
                // slanted face.
                t.position -= offset.y * -normal;

                surfaceTag = hit.collider.tag;

                // Only a LaneMagnet hit changes surfaceMagnetStrength; other hits keep the last
                // value, and a miss resets it to 9.81.
                if(surfaceTag == "LaneMagnet") {
                    Lane_Magnet lm = hit.collider.GetComponent<Lane_Magnet>();
                    if (lm) {
                        surfaceMagnetStrength = lm.magnetStrength;
                    }
                    else {
                        surfaceMagnetStrength = 9.81f;
                    }
                }
            }
            else {
                shadowRend.enabled = false;
                distance = Mathf.Infinity;
                surfaceTag = "";
                surfaceMagnetStrength = 9.81f;
            }
        }
    }

    void ShadowDistance() {
        // The distance is normalized over 0 to maxDistance, inverted, scaled by maxScale and
        // shifted by scaleOffset, then clamped to minScale..maxScale; an infinite distance after a
        // miss takes the same path.
        float aShadowDistance = NormalizeValue.Normalize(distance, 0f, maxDistance);
        aShadowDistance = Mathf.Clamp((maxScale * (1 - aShadowDistance)) + scaleOffset, minScale, maxScale);
        
        transform.localScale = new Vector3(aShadowDistance, aShadowDistance, aShadowDistance);
    }
}

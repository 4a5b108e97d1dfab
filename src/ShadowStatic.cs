/*
 * Snaps a shadow transform onto the surface hit by a downward ray from rayOrigin plus
 * raycastOffset, aligning it to the hit normal and adding shadowOffset. This runs once at Start,
 * or every frame when everyFrame is set. On a miss the shadow keeps its last pose.
 */
using UnityEngine;

public class ShadowStatic : MonoBehaviour {

    public Transform shadow;
    public Transform rayOrigin;

    public Vector3 raycastOffset;
    public Vector3 shadowOffset;

    public LayerMask mask;

    public bool everyFrame;

    // Start is called before the first frame update
    void Start() {
        SetShadow();
    }

    // Update is called once per frame
    void Update() {

        if (everyFrame) {
            SetShadow();
        }
    }

    void SetShadow() {

        if (!rayOrigin) {
            rayOrigin = transform;
        }

        if (Physics.Raycast(rayOrigin.position + raycastOffset, Vector3.down, out RaycastHit hit, float.PositiveInfinity, mask)) {
            shadow.up = hit.normal;
            shadow.position = hit.point + shadowOffset;
        }
    }
}

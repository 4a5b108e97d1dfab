/*
 * Reports whether a ray cast from rayOrigin along this object's down axis hits anything on mask
 * within rayLength; PinSet reads a hit as the pin still standing.
 */
using UnityEngine;

public class PinDetection : MonoBehaviour
{
    public Transform rayOrigin;
    public Collider pinCollider;
    public LayerMask mask;

    public float rayLength;

    public bool DetectPin()
    {
        bool isPin = false;

        RaycastHit hit;

        if (Physics.Raycast(rayOrigin.position, -transform.up, out hit, rayLength, mask))
        {
            isPin = true;
        }

        return isPin;
    }
}

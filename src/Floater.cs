/*
 * Applies buoyancy at an offset point on the rigidbody, and damps it by the body's upward
 * velocity.
 */
using UnityEngine;

public class Floater : MonoBehaviour
{
    public float waterLevel;
    public float floatHeight;
    public Vector3 buoyancyCentreOffset;
    public float bounceDamp;

    void FixedUpdate()
    {
        Vector3 actionPoint = transform.position + transform.TransformDirection(buoyancyCentreOffset);
        // With floatHeight 2, a point at water level gives 1 and a point one unit above gives 0.5;
        // at two units or more, no force is applied.
        float forceFactor = 1f - ((actionPoint.y - waterLevel) / floatHeight);

        if (forceFactor > 0f)
        {
            Vector3 uplift = -Physics.gravity * (forceFactor - GetComponent<Rigidbody>().velocity.y * bounceDamp);
            GetComponent<Rigidbody>().AddForceAtPosition(uplift, actionPoint);
        }
    }
}

/*
 * Pushes any object tagged "Ball" while it stays in the trigger, along the vent's up axis or along
 * overrideDir. The force is windStrength × 1000, so windStrength 10 gives 10000.
 */
using UnityEngine;


public class WindVentRB : MonoBehaviour
{
  public float windStrength  = 10;
  public ForceMode forceMode;
  public bool overrideUp;

  public Vector3 overrideDir = Vector3.zero;

  void OnTriggerStay(Collider other) {

    if (other.CompareTag("Ball"))
    {
        Rigidbody ballRB = other.GetComponentInParent<Rigidbody>();

        if (!overrideUp) {
          ballRB.AddForce(transform.up * windStrength * 1000, forceMode);
        } else {
          // overrideDir is not normalized, so its length scales the force as well.
          ballRB.AddForce(overrideDir *windStrength * 1000, forceMode);
        }
    }
  }

}

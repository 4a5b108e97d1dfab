using UnityEngine;

public class StayUprightBall : MonoBehaviour {

    public Transform forwardObj;
    public Vector3 upVector = Vector3.up;

    BowlingBall ballScript;

    // Use this for initialization
    void Start () {

        //A shadow is not tied to the parent, and will not have this script
        ballScript = GetComponentInParent<BowlingBall>();
    }

    void Update() {

        if(ballScript != null) {
            // On the ball, up follows the shadow so the object tilts with the surface below it.
            upVector = ballScript.shadowScript.shadowTransform.up;

            Quaternion rot = new Quaternion();

            rot.SetLookRotation(forwardObj.forward, upVector);

            transform.rotation = rot;
        }
        else {
            // Without a ball parent, this copies forwardObj's orientation.
            upVector = forwardObj.up;

            Quaternion rot = new Quaternion();

            rot.SetLookRotation(forwardObj.forward, upVector);

            transform.rotation = rot;
        }
    }
}

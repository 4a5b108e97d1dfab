using UnityEngine;

public class StayUpright : MonoBehaviour {

    public Transform forwardObj;
    public Vector3 upVector = Vector3.up;

	void Update () {

        if (!forwardObj) {
            //Make sure it stays on the normal give, don't care about its forward
            transform.up = upVector;
        }
        else {

            Quaternion rot = new Quaternion();

            // Looks along forwardObj while keeping upVector as up; this fails if the two are
            // parallel.
            rot.SetLookRotation(forwardObj.forward, upVector);

            transform.rotation = rot;
        }
	}
}

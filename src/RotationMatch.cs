/*
 * With a target, copies the target's world rotation each frame. Without one, it first wraps
 * targetRot.y into 0 to 360, and any wrap also zeroes x and z. It then moves the local Euler
 * angles toward targetRot with Vector3.RotateTowards.
 */
using UnityEngine;

public class RotationMatch : MonoBehaviour {

    public Transform target;
    public Vector3 targetRot = Vector3.zero;

    public float lerpSpeed = 1;

    void Start () {
		
	}

	void Update () {

        if (target == null) {

            if (targetRot.y > 360) {
                targetRot = new Vector3(0, targetRot.y - 360, 0);
            }

            if (targetRot.y<0) {
                targetRot = new Vector3(0, targetRot.y + 360, 0);
            }

            transform.localEulerAngles = Vector3.RotateTowards(transform.localEulerAngles, targetRot, 1000, Time.deltaTime * lerpSpeed);
        }
        else
            transform.rotation = target.rotation;
    }
}

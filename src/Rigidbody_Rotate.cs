/*
 * Each physics step advances the curve time by speed and rotates the rigidbody to the curve value
 * times maxRotation; a curve value of 0.5 with the default maxRotation gives 7.5 degrees about y.
 */
using UnityEngine;

public class Rigidbody_Rotate : MonoBehaviour {

    public AnimationCurve curve;
    public Rigidbody targetRB;

    public float speed;

    public Vector3 maxRotation = new Vector3(0f, 15f, 0f);

    public bool useLocalSpace;

    float curveTime;

    void FixedUpdate () {

        curveTime += speed * Time.fixedDeltaTime;

        Vector3 rot = curve.Evaluate(curveTime) * maxRotation;

        if (useLocalSpace) {
            Transform rotate = targetRB.transform;

            rotate.localEulerAngles = rot;

            targetRB.MoveRotation(rotate.rotation);
        }
        else {
            targetRB.MoveRotation(Quaternion.Euler(rot));
        }
    }
}

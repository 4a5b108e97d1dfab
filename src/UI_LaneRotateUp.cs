/*
 * Each frame, eases the object's local rotation back toward the rotation it had at Start, at a
 * rate scaled by speed and frame time.
 */
using UnityEngine;

public class UI_LaneRotateUp : MonoBehaviour
{
    public Vector3 restVector = Vector3.zero;
    public float speed = 1;
    private Quaternion startRot;

    private void Start()
    {
        startRot = transform.localRotation;
    }

    void Update()
    {
        transform.localRotation = Quaternion.LerpUnclamped(transform.localRotation, startRot, speed * Time.deltaTime);
    }
}

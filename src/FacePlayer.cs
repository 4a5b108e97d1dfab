/*
 * Turns this object toward the camera every frame in one of three ways: copying the camera's
 * forward, turning only about the vertical axis, or a full look-at with world up.
 */
using UnityEngine;

public class FacePlayer : MonoBehaviour
{
    public Transform MyCameraTransform;
    private Transform MyTransform;

    public bool alignNotLook = true;
    public bool yLock = true;
    // Start is called before the first frame update
    void Start()
    {
        MyTransform = transform;
        if (!MyCameraTransform)
        {
            MyCameraTransform = Camera.main.transform;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (MyCameraTransform != null)
        {
            if (alignNotLook)
            {
                MyTransform.forward = MyCameraTransform.forward;
            }
            
            else if (yLock)
            {
                MyTransform.LookAt(MyCameraTransform);
                // LookAt points forward at the camera. Keeping only the yaw plus 180 degrees
                // leaves the object upright with its back toward the camera; a yaw of 30 becomes
                // 210.
                MyTransform.eulerAngles = new Vector3(0, MyTransform.eulerAngles.y + 180, 0);
            }

            else
            {
                MyTransform.LookAt(MyCameraTransform, Vector3.up);
            }
        }
    }
}

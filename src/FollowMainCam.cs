using UnityEngine;

public class FollowMainCam : MonoBehaviour
{
    private Transform mainCam;

    public Vector3 offset;
    // Start is called before the first frame update
    void Start()
    {
        mainCam = Camera.main.transform;
    }

    void LateUpdate()
    {
        // Only the position follows the camera. The offset is in world space and the rotation is
        // left alone.
        transform.position = mainCam.position + offset;
    }
}

/*
 * After each frame's movement, turns the object to face the way it moved since the last frame, and
 * keeps its heading when it has not moved.
 */
using UnityEngine;

public class FaceMoveDirection : MonoBehaviour
{
    private Transform t;
    private Vector3 lastPos;
    private Vector3 facingDirection;

    void Start()
    {
        t = transform;
        facingDirection = t.forward;
        lastPos = t.position;
    }

    void LateUpdate()
    {
        facingDirection = t.position - lastPos;
        if (facingDirection != Vector3.zero)
        {
            t.forward = facingDirection;
        }
        lastPos = t.position;
    }
}

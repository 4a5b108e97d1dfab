/*
 * Destroys its object once it falls below minHeight, checked on every physics step.
 */
using UnityEngine;

public class HeightCheckDestroy : MonoBehaviour
{
    public float minHeight = -100;
    private Transform t;
    void Start()
    {
        t = transform;
    }
    private void FixedUpdate()
    {
        if (t.position.y < minHeight)
        {
            Destroy(gameObject);
        }
    }
}

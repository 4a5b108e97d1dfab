using UnityEngine;
using Dreamteck.Splines;

public class Transform_SplinePoint : MonoBehaviour
{
    public Vector3 maxMove = new Vector3(0f, 0f, 0f);

    public AnimationCurve curve;

    public SplineComputer targetSpline;

    public int pointIndex;

    public float speed;

    float curveTime;
    Vector3 initPos;
    // Start is called before the first frame update
    void Start()
    {
        // Falls back to a SplineComputer on this object when none is assigned.
        if (!targetSpline)
        {
            targetSpline = GetComponent<SplineComputer>();
        }
        initPos = targetSpline.GetPoint(pointIndex, SplineComputer.Space.World).position;

    }

    // Update is called once per frame
    void Update()
    {
        // curveTime grows by the frame's length, so the curve runs at the same pace at any frame
        // rate.
        curveTime += speed * Time.deltaTime;

        Vector3 move = maxMove * curve.Evaluate(curveTime);
        targetSpline.SetPointPosition(pointIndex, initPos + move, SplineComputer.Space.World);

        GetComponent<MeshCollider>().smoothSphereCollisions = true;
    }
}

/*
 * Makes a Cinemachine virtual camera follow a hidden point placed ahead of a rigidbody along its
 * horizontal travel direction, with a random sideways and vertical offset. Update moves that point
 * again whenever the body gets too far from it. The point object is created in Awake and destroyed
 * along with this component.
 */
using UnityEngine;
using Cinemachine;
using DG.Tweening;

public class Camera_Cinematic : MonoBehaviour
{
    private GameManager gm;
    public Rigidbody rb;
    public CinemachineVirtualCamera vCam;
    public float distanceOffset;

    public Vector3 offsetVec;

    public float viewBlockedWaittime = 0.5f;

    private CinemachineTransposer transposer;
    private GameObject pointObj;
    
    void Awake()
    {
        gm = GameManager.Instance;
        transposer = vCam.GetCinemachineComponent<CinemachineTransposer>();
        pointObj = new GameObject("CinematicCamPoint");
    }

    // Start is called before the first frame update
    void Start()
    {
        DOVirtual.DelayedCall(0.05f, () => SetCamPosition());
    }

    // Update is called once per frame
    void Update()
    {
        // Example: with distanceOffset 10, the point is moved again once the body is more than 15
        // units from it.
        if (Vector3.Distance(pointObj.transform.position, rb.position) > distanceOffset * 1.5f)
        {
           SetCamPosition();
        }

        if (Physics.Raycast(pointObj.transform.position, gm.laneManager.currentBall.transform.position - pointObj.transform.position, out RaycastHit hit))
        {
            hit.collider.CompareTag("Ball");
        }
    }

    private void OnDestroy()
    {
        Destroy(pointObj);
    }

    public void SetCamPosition()
    {
        // X is random within plus or minus offsetVec.x, Y is random between 1 and offsetVec.y, and
        // Z is fixed at offsetVec.z.
        Vector3 randomOffsetVec = new Vector3(Random.Range(-offsetVec.x, offsetVec.x), Random.Range(1, offsetVec.y), offsetVec.z);
        Vector3 velocityDir = rb.velocity.normalized;

        // Dropping the vertical part makes the point lead the body only across the ground plane.
        // The vector is not normalized again, so a mostly vertical velocity shortens the lead.
        velocityDir = new Vector3(velocityDir.x, 0, velocityDir.z);

        pointObj.transform.position = randomOffsetVec + rb.position + (velocityDir * distanceOffset);
        pointObj.transform.up = gm.laneManager.currentBall.transform.up;
        vCam.Follow = pointObj.transform;
    }

    public void SetCamTransposer()
    {
        // Unlike SetCamPosition, this writes the transposer's follow offset directly, with no
        // random part and with vertical velocity kept.
        transposer.m_FollowOffset = offsetVec + rb.position + rb.velocity.normalized * distanceOffset;
    }
}

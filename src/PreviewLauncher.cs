/*
 * Repeatedly throws a showcase ball for a Cinemachine target group to follow. LaunchBall replaces
 * any previous ball with a new one built from ballData, gives it a random push and adds it to the
 * group. The launcher registers itself with the GameManager, and disabling it removes and destroys
 * the current ball.
 */
using UnityEngine;
using Cinemachine;
using DG.Tweening;

public class PreviewLauncher : MonoBehaviour
{
    private GameManager gm;

    public Transform launchPos;

    public GameObject ball;
    public BowlingBallScriptableObject ballData;

    public CinemachineTargetGroup targetGroup;

    public float throwForce = 10;
    public float throwRandom = 0.5f;

    public float groupWeight = 0.55f;
    public float groupSize = 1.3f;

    private BowlingBall currentBallScript;
    private GameObject currentBall;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;

        gm.previewLauncher = this;

        if (!launchPos)
        {
            launchPos = transform;
        }

        LaunchBall();
    }

    public void LaunchBall()
    {
        if (currentBall)
        {
            // The destroyed ball's group entry is removed a moment later by matching null, which a
            // destroyed object compares equal to in Unity.
            DOVirtual.DelayedCall(0.2f, () =>
            {
                targetGroup.RemoveMember(null);
            }, true);
            
            Destroy(currentBall);
        }

        currentBall = Instantiate(ball, launchPos.position, Quaternion.identity);

        Rigidbody ballRB = currentBall.GetComponent<Rigidbody>();

        currentBallScript = currentBall.GetComponent<BowlingBall>();
        currentBallScript.SetBallData(ballData);

        Vector3 randomForce = new Vector3(Random.Range(-throwRandom, throwRandom), Random.Range(-throwRandom, throwRandom), Random.Range(-throwRandom, throwRandom));
        // Speed is random between 2 and throwForce along this object's forward axis, not
        // launchPos's, plus up to ±throwRandom on each axis. VelocityChange ignores mass, so with
        // the defaults the ball leaves at 2 to 10 units per second.
        float tempThrowForce = Random.Range(2, throwForce);
        Debug.Log("Ball Thrown: " + tempThrowForce);
        ballRB.AddForce(tempThrowForce * transform.forward + randomForce, ForceMode.VelocityChange);
        targetGroup.AddMember(currentBall.transform, groupWeight, groupSize);

        gm.audioManager.PlayPositioned(ballData.SFXLaunch, ballRB.position, 0.32f, ballData.LaunchPitch);
    }

    private void OnDisable()
    {
        if (currentBall)
        {
            targetGroup.RemoveMember(currentBall.transform);
            Destroy(currentBall);
        }
    }

    private void OnEnable()
    {
        // On first activation OnEnable runs before Start, so the LaunchBall call in Start replaces
        // the ball thrown here.
        gm = GameManager.Instance;
        if (!launchPos)
        {
            launchPos = transform;
        }
        LaunchBall();
    }
}

using UnityEngine;
using TMPro;

public class DebugCanvasManager : MonoBehaviour
{
    private GameManager gm;

    public TextMeshProUGUI[] debugPositions;
    public TextMeshProUGUI[] debugRotations;
    public TextMeshProUGUI throwPower;
    public TextMeshProUGUI currentBall;
    public TextMeshProUGUI ability;
    private bool ballthrown;

    private Transform ballLauncher;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;
        if (gm.ballLauncher)
            ballLauncher = gm.ballLauncher.transform;
    }

    // Update is called once per frame
    void Update()
    {
        // The launcher may appear after Start. It is picked up the first time it exists, and that
        // frame and those before it skip the readout.
        if (!ballLauncher)
        {
            if (gm.ballLauncher)
                ballLauncher = gm.ballLauncher.transform;
            return;
        }

        GetPosXYZ(ballLauncher);
        GetRot(ballLauncher);
        throwPower.text = gm.powerMeter.fillPercentPower.ToString("N2");

        // Ball name and ability show only while positioning, read through GetBallNoRemove.
        if (gm.currentState == GameState.Positioning)
        {
            currentBall.enabled = true;
            BowlingBallScriptableObject next = gm.GetBallNoRemove();
            currentBall.text = next.BallName;
            ability.text = next.AbilityType.ToString();
        }
        else
        {
            currentBall.enabled = false;
        }
    }

    /// <summary>
    /// debugPositions needs at least three labels, filled with x, y and z in that order.
    /// </summary>
    private void GetPosXYZ(Transform target)
    {
        for (int i = 0; i < 3; i++)
        {
            if (i == 0)
            {
                debugPositions[i].text = target.position.x.ToString("N2");
            }
            
            if (i == 1)
            {
                debugPositions[i].text = target.position.y.ToString("N2");
            }
            
            if (i == 2)
            {
                debugPositions[i].text = target.position.z.ToString("N2");
            }


        }
    }

    private void GetRot(Transform target)
    {
        // Only the local yaw is shown, in debugRotations[0].
        debugRotations[0].text = target.localEulerAngles.y.ToString("N2");
    }
}

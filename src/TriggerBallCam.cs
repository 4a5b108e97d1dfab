using UnityEngine;

public class TriggerBallCam : MonoBehaviour
{
    public bool lookAtBall;
    GameManager gm;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only colliders tagged Ball switch the current ball's camera, passing lookAtBall through.
        if (other.tag == "Ball")
        {
            gm.laneManager.currentBallScript.ToggleBallCam(lookAtBall);
        }
    }
}

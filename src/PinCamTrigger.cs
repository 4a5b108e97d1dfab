/*
 * Switches to the pin camera when the ball enters this trigger and sends EndReached to the
 * turn-flow FSM. The collider is disabled, so this fires only once until ResetCam hides the camera
 * and re-enables the collider.
 */
using UnityEngine;
using DG.Tweening;

public class PinCamTrigger : MonoBehaviour
{
    public GameObject pinCam;
    private GameManager gm;

    private Collider col;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;
        col = GetComponent<Collider>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Ball")
        {
            ActivateCam();
        }
    }

    public void ResetCam()
    {
        if (pinCam)
        {
            pinCam.SetActive(false);
        }

        col.enabled = true;
    }

    public void ActivateCam()
    {
        pinCam.SetActive(true);
        col.enabled = false;

        gm.turnFlowFSM.SendEvent("EndReached");
    }

}

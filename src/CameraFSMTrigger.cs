using UnityEngine;

public class CameraFSMTrigger : MonoBehaviour
{
    private GameManager gm;
    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;
    }

    /// <summary>
    /// Only colliders tagged CamFSMTrigger advance the turn-flow FSM, through its auxAdvance event.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("CamFSMTrigger"))
        {
            gm.turnFlowFSM.SendEvent("auxAdvance");
        }
    }
}

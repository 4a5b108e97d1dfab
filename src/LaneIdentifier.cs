/*
 * On Start, hands this lane's pin spawn point, pin camera trigger and pinLook to LaneManager, then
 * sends PreGame to the turn flow FSM.
 */
using UnityEngine;

public class LaneIdentifier : MonoBehaviour
{
    GameManager gm;
    public Transform pinLocation;
    public PinCamTrigger pinCamTrigger;
    public Transform pinLook;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;
        gm.laneManager.pinLocation = pinLocation;
        gm.laneManager.pinCamTrigger = pinCamTrigger;
        gm.laneManager.pinLook = pinLook;
        gm.turnFlowFSM.SendEvent("PreGame");
    }
}

/*
 * Owns the pins and ball of the current lane. LaneIdentifier supplies pinLocation and
 * pinCamTrigger, and SpawnPins racks a set chosen by game type. DetectPins passes PinSet's result
 * to frameManager.SetThrowScore. ResetLane and FinishLane tear down the old set and ball, and each
 * cleared pin set is destroyed two seconds later.
 */
using UnityEngine;
using DG.Tweening;

public class LaneManager : MonoBehaviour
{
    GameManager gm;
    public GameObject pinSet;
    public GameObject pinSet100;
    public GameObject pinSet3;

    public Vector3 lanePinGravity = new Vector3(0, 9.81f, 0);
    public Vector3 lanePinGravityDefault = new Vector3(0, -9.81f, 0);

    public Transform pinLocation;
    public Transform pinLook;
    public PinCamTrigger pinCamTrigger;


    [HideInInspector] public GameObject currentBall;
    public BowlingBall currentBallScript;
    [HideInInspector] public GameObject currentPinSet;
    public int totalPinSetCount = 10;
    public PinSet pinSetScript;

    public PlayBGM currentBGMScript;

    [HideInInspector] public bool pinsDetected;
    public bool allClear;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;
    }

    public void ResetLane()
    {
        // Clears before spawning: ClearPins still sees the old set in currentPinSet and
        // pinSetScript, which SpawnPins then overwrites.
        ClearPins();
        ClearBall();
        SpawnPins();
        pinCamTrigger.ResetCam();
        pinsDetected = false;
    }

    public void FinishLane()
    {
        ClearPins();
        ClearBall();
        pinsDetected = false;
    }

    public void SpawnPins()
    {
        // Super100 and Mega3 have their own racks; every other game type racks the 10-pin set.
        switch(gm.CurrentGameType)
        {
            case GameType.Super10:
            default:
                currentPinSet = Instantiate(pinSet, pinLocation.position, pinLocation.rotation);
                break;
            case GameType.Super100:
                currentPinSet = Instantiate(pinSet100, pinLocation.position, pinLocation.rotation);
                break;
            case GameType.Mega3:
                currentPinSet = Instantiate(pinSet3, pinLocation.position, pinLocation.rotation);
                break;
        }

        // Every rack prefab must carry a PinSet, since detection and the cleanup calls go through
        // pinSetScript.
        pinSetScript = currentPinSet.GetComponent<PinSet>();
    }

    public void ClearBall()
    {
        if (currentBall)
        {
            Destroy(currentBall);
        }
    }

    public void ClearPins()
    {
        if (currentPinSet)
        {
            // Copies the reference so the delayed destroy removes this set even if SpawnPins has
            // replaced currentPinSet within the two seconds.
            GameObject temp = currentPinSet;
            DOVirtual.DelayedCall(2, () => { Destroy(temp); });
            pinSetScript.CleanUpAllPins();
        }
    }

    public void DetectPins()
    {
        pinsDetected = true;
        // Flags detection before scoring; ResetLane and FinishLane clear the flag.
        gm.frameManager.SetThrowScore(pinSetScript.DetectPins());
    }

    public void CleanUpPins()
    {
        ClearBall();
        pinSetScript.CleanUpPins();
        // The camera is reset half a second after the pin cleanup starts.
        DOVirtual.DelayedCall(0.5f, () => { pinCamTrigger.ResetCam(); });
    }

    public void RefreshBallMove()
    {
        if (currentBall)
        {
            BowlingBall script = currentBall.GetComponent<BowlingBall>();
            // Restores the ball's move amount to its data asset's MoveAmount.
            script.moveAmount = script.ballData.MoveAmount;
        }
    }
}

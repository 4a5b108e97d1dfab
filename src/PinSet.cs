/*
 * Spawns a triangular rack of pins, tracks which are still standing and scores each throw by how
 * many pins newly fell. The pins and pinPresentState lists share indices, and the same index
 * drives the on-screen pin display. DetectPins checks split patterns on a frame's first throw.
 * CleanUpPins then clears fallen pins and resets standing ones, and flags the lane as all clear
 * when none remain.
 */
using System.Collections.Generic;
using UnityEngine;

using DG.Tweening;

public class PinSet : MonoBehaviour
{
    public GameObject pinPrefab;
    public Transform pinSet;

    public float offsetX = 0.25f;
    public float offsetZ = 0.5f;

    public int pinRows;

    public List<GameObject> pins;

    public List<bool> pinPresentState;

    public bool allClear = false;

    private GameManager gm;

    [Header("Split Detection")]
    public float searchDistance = 1;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;

        DOVirtual.DelayedCall(0.25f, () =>
        {
            SetPins();
        }, true);

    }

    void SetPins()
    {
        gm.laneManager.allClear = false;

        float tempOffsetX = 0;
        float tempOffsetZ = 0;
        int pinsInLine = 1;
        int pinNumber = 1;

        // Row r holds r+1 pins, starts at x = -r*offsetX, steps by 2*offsetX and sits at z =
        // r*offsetZ. With 4 rows and the default offsets, this gives 10 pins, and the third row
        // sits at x -0.5, 0 and 0.5 with z 1.0.
        for (int r = 0; r < pinRows; r++)
        {

            float lineOffSetX = tempOffsetX;

            for (int f = 0; f < pinsInLine; f++)
            {
                GameObject pinInstance = Instantiate(pinPrefab, pinSet);
                pinInstance.transform.localPosition = new Vector3(lineOffSetX, 0, tempOffsetZ);
                PinScript script = pinInstance.GetComponentInChildren<PinScript>();
                // startPos is taken in world space after the local placement, and ResetPosition
                // restores it later.
                script.startPos = pinInstance.transform.position;
                script._constantForce.force = -gm.laneManager.lanePinGravity * pinInstance.GetComponentInChildren<Rigidbody>().mass;
                lineOffSetX += 2 * offsetX;

                pins.Add(pinInstance);
                pinPresentState.Add(true);

                pinInstance.name = "Pin" + pinNumber.ToString();
                pinNumber += 1;
            }

            tempOffsetX -= offsetX;
            tempOffsetZ += offsetZ;

            pinsInLine += 1;
        }

        gm.uiMenuManager.pinDisplayManager.ResetPins();
    }

    public int DetectPins()
    {
        int pinsKnockedOver = 0;

        for (int i = 0; i < pins.Count; i++)
        {
            bool skipDetection = false;

            PinDetection detect = pins[i].GetComponent<PinDetection>();

            // Only pins still marked present are tested again; a pin already counted as down is
            // skipped, so the result counts only the pins that fell on this throw. If 7 fall on
            // the first throw and 2 more on the second, the calls return 7 and then 2.
            if (pinPresentState[i])
            {
                pinPresentState[i] = detect.DetectPin();
            }
            else
            {
                skipDetection = true;
            }

            if (!pinPresentState[i] && !skipDetection)
            {
                pinsKnockedOver += 1;
                gm.uiMenuManager.pinDisplayManager.DeactivatePin(i);
            }
        }

        if (gm.frameManager.currentThrow == 0)
        {
            gm.SetFramesplit(DetectSplit());
        }

        Debug.Log("Pins Knocked: " + pinsKnockedOver);

        return pinsKnockedOver;
    }

    public bool DetectSplit()
    {
        bool split = false;

        if (gm.CurrentGameType != GameType.LeaguePlay)
        {
            return false;
        }

        // A standing head pin (index 0) rules out a split. Otherwise, the full present-state list
        // must exactly equal one of the GameManager's split patterns.
        if (pinPresentState[0])
        {
            Debug.Log("Pin 1 present, no Split");
            return split;
        }

        foreach (List<bool> pattern in gm.splitPatterns)
        {
            if (split) break;

            split = CheckMatch(pinPresentState, pattern);
        }

        return split;
    }

    private bool CheckMatch(List<bool> input, List<bool> pattern)
    {
        // The comparison runs over the input's length, so each pattern needs at least as many
        // entries as there are pins.
        for (int i = 0; i < input.Count; i++)
        {
            if (input[i] != pattern[i])
            {
                return false;
            }
        }

        return true;
    }

    public void CleanUpPins()
    {
        int pinsCleared = 0;

        for (int i = 0; i < pins.Count; i++)
        {
            if (!pinPresentState[i])
            {
                PinScript script = pins[i].GetComponentInChildren<PinScript>();
                if (script)
                {
                    script.ClearPin();
                }

                pinsCleared += 1;
            }
            else
            {
                pins[i].GetComponentInChildren<PinScript>().ResetPosition();
            }
        }

        // allClear is set only when every pin was down; it was reset to false when the rack was
        // spawned.
        if (pinsCleared >= pins.Count)
        {
            gm.laneManager.allClear = true;
        }
    }

    public void CleanUpAllPins()
    {
        for (int i = 0; i < pins.Count; i++)
        {
            PinScript script = pins[i].GetComponentInChildren<PinScript>();
            if (script)
            {
                script.ClearPin();
            }
        }
    }

    public void ExplodePins(float power, Vector3 position, float radius)
    {
        foreach (GameObject pin in pins)
        {
            Rigidbody rb = pin.GetComponentInChildren<Rigidbody>();
            if (rb)
            {
                // An upward modifier of 0.1 lifts the blast slightly, and Impulse mode applies it
                // all at once, scaled by mass.
                rb.AddExplosionForce(power, position, radius, 0.1f, ForceMode.Impulse);
            }
        }
    }

}

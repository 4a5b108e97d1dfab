/*
 * One frame box on a bowling scoreboard, holding per-throw score texts, strike and spare marks, a
 * split marker and the running total. Regular frames show a single mark or the throw's pin count.
 * The final frame remembers the previous throw's count to tell strikes from spares across throws 0
 * to 2, and it triggers the results display itself. SetFrameDirect mirrors another box so that a
 * second scoreboard can show the same state.
 */
using TMPro;
using UnityEngine;

public class UI_Frame : MonoBehaviour
{
    public TextMeshProUGUI[] scores;
    public TextMeshProUGUI frameTotal;
    public GameObject[] strike, spare;
    public GameObject split;
    public bool isFinalFrame;
    /// <summary>
    /// Pin count of the previous throw in the final frame; it is updated only there.
    /// </summary>
    int previousScore;

    GameManager gm;

    private void Start()
    {
        gm = GameManager.Instance;
    }

    public void ClearFrame()
    {
        foreach (TextMeshProUGUI t in scores)
        {
            t.text = "";
        }

        foreach(GameObject g in strike)
        {
            g.SetActive(false);
        }
        foreach (GameObject g in spare)
        {
            g.SetActive(false);
        }
        split.SetActive(false);
        frameTotal.text = "";
    }

    public void SetScore(int throwCount, int score, bool isStrike, bool isSpare)
    {
        // In regular frames one mark at index 0 covers the whole frame; otherwise the throw's
        // count goes into scores[throwCount].
        if (!isFinalFrame) // If score is not final frame
        {
            if (isStrike)
            {
                strike[0].SetActive(true);
            }
            else if (isSpare)
            {
                spare[0].SetActive(true);
            }
            else // No Special Score
            {
                scores[throwCount].text = score.ToString();
            }
        }
        else // Final frame
        {
            // Strikes and spares are recognised by comparing pin counts with the full rack size
            // from the frame manager, not by the flags passed in.
            int fullRack = gm.frameManager.totalPinsInSet;
            if (score == fullRack) // Check for strike
            {
                if (throwCount == 0) // if first throw is a strike
                {
                    strike[throwCount].SetActive(true);

                    gm.uiMenuManager.frameResultsDisplay.DisplayStrike();
                }
                else if (throwCount > 0 && previousScore != fullRack && score + previousScore == fullRack)
                {
                    spare[throwCount - 1].SetActive(true);

                    gm.uiMenuManager.frameResultsDisplay.DisplaySpare();
                }
                else if (throwCount == 2 || throwCount == 1)
                {
                    strike[throwCount].SetActive(true);

                    gm.uiMenuManager.frameResultsDisplay.DisplayStrike();
                }
            }
            else if (throwCount == 1 && previousScore != fullRack && score + previousScore == fullRack)
            {
                spare[0].SetActive(true);

                gm.uiMenuManager.frameResultsDisplay.DisplaySpare();
            }
            else if (throwCount > 1 && score > 0 && score + previousScore == fullRack && !spare[0].activeSelf)
            {
                spare[1].SetActive(true);

                gm.uiMenuManager.frameResultsDisplay.DisplaySpare();
            }
            else
            {
                scores[throwCount].text = score.ToString();
            }
            Debug.Log("Frame Throw Count: " + throwCount);

            // Stored after every final-frame throw so that the next call compares against it.
            previousScore = score;
        }
    }

    public void SetFrameScore(int score)
    {
        // -1 means there is no total yet, so the box stays blank.
        if (score == -1) 
        {
            frameTotal.text = "";
        }
        else
        {
            frameTotal.text = score.ToString();
        }
    }

    // Copy another frame's contents into this one
    public void SetFrameDirect(TextMeshProUGUI[] extScores, TextMeshProUGUI extFrametotal, GameObject[] extStrike, GameObject[] extSpare, GameObject extSplit)
    {
        // The loops run over the source arrays' lengths, so the source must not have more entries
        // than this frame.
        for (int i = 0; i < extScores.Length; i++)
        {
            scores[i].SetText(extScores[i].text);
        }
        frameTotal.SetText(extFrametotal.text);

        for (int i = 0; i < extStrike.Length; i++)
        {
            strike[i].SetActive(extStrike[i].activeSelf);
        }
        for (int i = 0; i < extSpare.Length; i++)
        {
            spare[i].SetActive(extSpare[i].activeSelf);
        }
        split.SetActive(extSplit.activeSelf);
    }
}

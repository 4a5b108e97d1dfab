/*
 * Holds a row of frame boxes for one player and routes score updates to them. When enabled it
 * waits for two end-of-frame points, then copies every box from the matching player's row in the
 * game manager's list, or clears the boxes if that player has no row. SetFrameScore updates one
 * box, refreshes all totals, and shows strike or spare results for frames other than the last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UI_Frames : MonoBehaviour
{
    public UI_Frame[] frames;

    public bool isScoreScreenFrame;
    public int playerNumber;

    GameManager gm;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;
        ClearAllFrames();
    }

    void OnEnable()
    {
        if(!gm)
        {
            gm = GameManager.Instance;
        }
        StartCoroutine(SetFramesDelay());
    }

    IEnumerator SetFramesDelay()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        int i = 0;
        foreach(UI_Frame uiFrame in frames)
        {
            if (gm.uiFramesList.Count > playerNumber)
            {
                // Boxes are matched by position i, so the source row must have at least as many
                // frames as this one.
                uiFrame.SetFrameDirect(gm.uiFramesList[playerNumber].frames[i].scores, gm.uiFramesList[playerNumber].frames[i].frameTotal, gm.uiFramesList[playerNumber].frames[i].strike, gm.uiFramesList[playerNumber].frames[i].spare, gm.uiFramesList[playerNumber].frames[i].split);
            }
            else
            {
                uiFrame.ClearFrame();
            }
            i++;
        }
        yield return null;
    }

    public void ClearAllFrames()
    {
        foreach (UI_Frame uiFrame in frames)
        {
            uiFrame.ClearFrame();
        }
    }

    public void SetFrameScore(int frameNumber, int throwCount, int score, bool isStrike, bool isSpare)
    {
        frames[frameNumber].SetScore(throwCount, score, isStrike, isSpare);

        for (int i = 0; i < frames.Length; i++)
        {
            // Every total is refreshed, not only this frame's, since frameTotalScore may have
            // changed for earlier frames too.
            frames[i].SetFrameScore(gm.frameManager.frameTotalScore[i]);
        }
        // The final frame is skipped here because UI_Frame.SetScore raises its own result displays
        // for it.
        if (frameNumber != frames.Length - 1)
        {
            if (isStrike)
            {
                gm.uiMenuManager.frameResultsDisplay.DisplayStrike();
            }
            else if (isSpare && frameNumber != frames.Length - 1)
            {
                gm.uiMenuManager.frameResultsDisplay.DisplaySpare();
            }
        }
    }

    public void SetFrameSplit(int frameNumber, bool isSplit)
    {
        frames[frameNumber].split.SetActive(isSplit);

        // The split marker is set or cleared on every call, but the results display appears only
        // when a split is reported.
        if (isSplit)
        {
            gm.uiMenuManager.frameResultsDisplay.DisplaySplit();
        }
    }
}

/*
 * Keeps the bowling score for one game. SetThrowScore records each throw and calls NextThrow,
 * which builds a Frame from the current frame's throws, decides whether the frame ends, and tells
 * the game manager to advance, move on a throw or finish. CalculateFrames walks the stored frames,
 * adds pending strike or spare bonus from the latest throw, and writes running totals into
 * frameTotalScore, where -1 marks a slot not yet scored. Awake must run before NewGame, because
 * Awake fills the list that NewGame then indexes.
 */
using System.Collections.Generic;
using UnityEngine;

public class FrameManager : MonoBehaviour
{
    private GameManager gm;
    /// <summary>
    /// Frames are indexed 0 to totalFrames and the last one is the final frame, so a game has
    /// totalFrames + 1 frames; with 5 that is six.
    /// </summary>
    public int totalFrames = 5;
    public int totalPinsInSet = 10;

    public int currentFrameCount = 0;
    /// <summary>
    /// Throw index within the current frame, from 0 to 2, and also the index into frameScore.
    /// </summary>
    public int currentThrow = 0;
    /// <summary>
    /// Incremented only at the end of NextThrow, so during that call it indexes the throw just
    /// added to throwSummary.
    /// </summary>
    public int currentThrowTotal = 0;
    public Frame currentFrame;

    public int[] frameScore = new int[3];
    public List<int> throwSummary;
    /// <summary>
    /// Holds only finished frames; a frame is added when it ends.
    /// </summary>
    public List<Frame> gameSummary = new List<Frame>();

    public List<int> frameTotalScore;

    public int finalScore;

    public bool isFinalFrame;
    public bool isGameFinished = false;

    public void SetThrowScore(int pinCount)
    {
        frameScore[currentThrow] = pinCount;
        throwSummary.Add(pinCount);
        gm.unlockManager.SaveStat("s_PinsKnocked", pinCount);
        gm.unlockManager.CheckPinsKnocked();
        
        NextThrow();
    }

    #region FramesAndCalculations

    public void NextThrow()
    {
        if (currentFrameCount == totalFrames)
        {
            isFinalFrame = true;
        }

        else
        {
            isFinalFrame = false;
        }

        // Pin count is re-read on each throw: Super10 10, Super100 105, Mega3 3. Other types keep
        // the previous value.
        if (gm.CurrentGameType == GameType.Super10)
        {
            totalPinsInSet = 10;
        }

        else if (gm.CurrentGameType == GameType.Super100)
        {
            totalPinsInSet = 105;
        }

        else if (gm.CurrentGameType == GameType.Mega3)
        {
            totalPinsInSet = 3;
        }
        
        // A fresh Frame is built on every throw from frameScore, so throws not yet taken read as 0
        // and the bonus fields start at 0.
        currentFrame = new Frame(frameScore[0],frameScore[1],frameScore[2], 0, 0, isFinalFrame, totalPinsInSet);

        if (!isFinalFrame)
        {
            bool change = false;
            
            // A non-final frame ends after its second throw, or after any throw that makes it a
            // strike or spare. With 10 pins, 7 then 2 ends on throw index 1, and a first-throw 10
            // ends at once.
            bool finLogic_A = currentThrow == 1 && currentFrameCount < totalFrames;
            bool finLogic_B = currentFrame.IsStrike;
            bool finLogic_C = currentFrame.IsSpare;
            
            change = finLogic_A || finLogic_B || finLogic_C;

            // timesToAdd is the number of later throws that still add bonus: two for a strike, one
            // for a spare.
            if (currentFrame.IsStrike)
            {
                currentFrame.timesToAdd = 2;
            }

            else if (currentFrame.IsSpare)
            {
                currentFrame.timesToAdd = 1;
            }
            
            // This runs before the current frame is added, so the latest throw counts as bonus
            // only for earlier frames still waiting, not for the frame it belongs to.
            CalculateFrames();

            if (change)
            {
                gameSummary.Add(currentFrame);
                
                if (!currentFrame.IsStrike && !currentFrame.IsSpare)
                {
                    // An open frame has no bonus pending, so a second pass right after adding it
                    // writes its running total on this same throw.
                    CalculateFrames();
                }
                gm.FrameAdvance();
                gm.SetFrameScore();
                currentThrow = 0;
                currentFrameCount++;
                frameScore[0] = 0;
                frameScore[1] = 0;
                frameScore[2] = 0;
            }

            else
            {
                gm.NextThrow();
                gm.SetFrameScore();
                currentThrow++;
            }
        }

        else
        {
            bool finalCalc = false;

            // The final frame ends after its third throw, or after its second if the first two
            // leave pins standing. With 10 pins, 6 and 3 end it, while 6 and 4 earn a third throw.
            bool finalLogic_A = currentThrow == 2;
            bool finalLogic_B = currentThrow == 1 && currentFrame.a + currentFrame.b < totalPinsInSet;

            finalCalc = finalLogic_A || finalLogic_B;
            
            CalculateFrames();
            
            if (finalCalc)
            {
                gameSummary.Add(currentFrame);
                // The flag is set before the second pass so CalculateFrames writes the final
                // frame's total and finalScore instead of skipping them.
                isGameFinished = true;
                gm.GameFinished();
                CalculateFrames();
                gm.SetFrameScore();
            }

            else
            {
                //Next throw in the final frame.
                
                if (currentThrow == 0 && currentFrame.a == totalPinsInSet || (currentThrow == 1 && currentFrame.a + currentFrame.b >= totalPinsInSet && !(currentThrow == 1 && currentFrame.a == totalPinsInSet && currentFrame.b < totalPinsInSet)))
                {
                    // The manager's FrameAdvance is used after a first-throw strike, or after a
                    // second throw that clears the set unless the first was a strike and the
                    // second was not. With 10 pins, 10 then 10 or 6 then 4 lands here, while 10
                    // then 4 goes to the manager's NextThrow.
                    gm.FrameAdvance();   
                }
                
                else
                {
                    gm.NextThrow();
                }
                
                gm.SetFrameScore();
                currentThrow++;
            }
        }

        currentThrowTotal++;
    }

    /// <summary>
    /// One frame's throws a, b and c plus bonus bookkeeping. c is used only in the final frame.
    /// </summary>
    [System.Serializable]
    public struct Frame
    {
        public int a;
        public int b;
        public int c;

        public int bonusPoints;
        public int timesToAdd;
        public bool isLastFrame;
        /// <summary>
        /// Copied into each frame so the strike and spare checks use the pin count in force at the
        /// time.
        /// </summary>
        public int totalPinsInSet;

        public Frame(int a, int b, int c, int bonusPoints, int timesToAdd, bool isLastFrame, int totalPinsInSet)
        {
            this.a = a;
            this.b = b;
            this.c = c;
            this.bonusPoints = bonusPoints;
            this.timesToAdd = timesToAdd;
            this.isLastFrame = isLastFrame;
            this.totalPinsInSet = totalPinsInSet;
        }

        public int Total
        {
            // Includes bonusPoints, so once all bonus has been added this is the frame's full
            // score.
            get { return a + b + c + bonusPoints; }
        }

        /// <summary>
        /// In the final frame, clearing the set on any throw counts as a strike; in other frames
        /// only the first throw does.
        /// </summary>
        public bool IsStrike
        {
            get
            {
                if (a == totalPinsInSet)
                    return true;

                else if (b == totalPinsInSet && isLastFrame)
                    return true;
                
                else if (c == totalPinsInSet && isLastFrame)
                    return true;
                
                else
                    return false;
            }
        }

        public bool IsSpare
        {
            get
            {
                // Judged on a + b alone, so a first-throw strike with b = 0 also reads as a spare.
                // NextThrow tests IsStrike first, so such a frame still gets two bonus throws.
                if (a + b == totalPinsInSet)
                    return true;

                else
                    return false;
            }
        }
        
        //Used for Bonus calculations, don't change
        public bool IsCalculated
        {
            // A frame is complete once no bonus throws remain.
            get { return timesToAdd <= 0; }
        }
        
    }

    public void CalculateFrames()
    {
        int totalScore = 0;

        for (int i = 0; i < gameSummary.Count; i++)
        {
            // Frame is a struct, so f is a copy, and only the write back at the end of the loop
            // keeps the added bonus.
            Frame f = gameSummary[i];

            if (!f.isLastFrame)
            {
                if (f.IsCalculated == true)
                {
                    frameTotalScore[i] = f.Total + totalScore;
                    totalScore += f.Total;
                }

                else if (f.IsCalculated == false)
                {
                    // Each frame still waiting gets the latest throw added once per call. Frames
                    // not yet complete add nothing to the running total.
                    f.bonusPoints += throwSummary[currentThrowTotal];
                    f.timesToAdd -= 1;

                    if (f.IsCalculated == true)
                    {
                        frameTotalScore[i] = f.Total + totalScore;
                        totalScore += f.Total;
                    }
                }
            }

            else
            {
                // The final frame's total comes from its own throws, not from bonusPoints.
                // Examples: 10, 10, 10 gives 10+10+10+(10+10)+10 = 60; 10, 3, 4 gives 10+3+3+4 =
                // 20; 6, 4, 5 gives 6+4+5+4 = 19; 3, 4 gives 7.
                int lastFrameTotal = 0;

                if (f.a == totalPinsInSet)
                {
                    if (f.b == totalPinsInSet)
                    {
                        lastFrameTotal = f.a + f.b + f.c + (f.b + f.c) + f.c;
                    }

                    else
                    {
                        lastFrameTotal = f.a + f.b + f.b + f.c;
                    }
                }

                else if (f.a + f.b == totalPinsInSet)
                {
                    lastFrameTotal = f.a + f.b + (f.c + f.b);
                }

                else
                {
                    lastFrameTotal = f.Total;
                }
                
                
                if (isGameFinished)
                {
                    totalScore += lastFrameTotal;
                    frameTotalScore[i] = totalScore;
                
                    Debug.Log("The final frame is complete: " + totalScore);
                    finalScore = totalScore;
                }

                else
                {
                    // Before the game ends, the final frame's slot keeps its value and finalScore
                    // reads 0.
                    totalScore = -1;
                    finalScore = 0;
                }
            }

            gameSummary[i] = f;
        }
        
        
        
    }

    public void NewGame()
    {
        currentFrameCount = 0;
        currentThrow = 0;
        currentThrowTotal = 0;
        isFinalFrame = false;
        isGameFinished = false;

        currentFrame = new Frame(0, 0, 0, 0, 0, false, totalPinsInSet);

        frameScore = new int[3];
        throwSummary = new List<int>();
        gameSummary = new List<Frame>();

        // Resets, one by one, the totalFrames + 1 slots that Awake appended. The list is reused
        // rather than rebuilt.
        for (int i = 0; i < totalFrames + 1; i++)
        {
            frameTotalScore[i] = -1;
        }
    }
    #endregion

    #region Monobehaviour
    void Awake()
    {
        gm = GameManager.Instance;

        // Uses the same pin counts as NextThrow; other game types keep the inspector value.
        if (gm.CurrentGameType == GameType.Super10)
        {
            totalPinsInSet = 10;
        }
        
        else if (gm.CurrentGameType == GameType.Super100)
        {
            totalPinsInSet = 105;
        }

        else if (gm.CurrentGameType == GameType.Mega3)
        {
            totalPinsInSet = 3;
        }
        
        // Appends one -1 per frame to the serialized list, giving NewGame and CalculateFrames a
        // slot to index for each frame.
        for (int i = 0; i < totalFrames + 1; i++)
        {
            frameTotalScore.Add(-1);
        }
    }
    #endregion
}

/*
 * Picks the player with the highest final score, shows them as the winner and makes their frame
 * manager current. winnerIndex is one-based, and the strict comparison gives ties to the earlier
 * player. If no score exceeds 0, winnerIndex stays 0 and the current frame manager is kept.
 */
using UnityEngine;

public class PlayerScoreboardEnding : MonoBehaviour
{
    private GameManager gm;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;
    }

    public void DisplayWinner()
    {
        int winnerIndex = 0;
        int score = 0;

        for (int i = 0; i < gm.frameManagerList.Count; i++)
        {
            int playerScore = gm.frameManagerList[i].finalScore;

            if (playerScore > score)
            {
                score = playerScore;
                winnerIndex = i + 1;
            }
        }

        gm.uiMenuManager.frameResultsDisplay.DisplayPlayerWin(winnerIndex);
        if (winnerIndex > 0)
        {
            gm.frameManager = gm.frameManagerList[winnerIndex - 1];
        }
    }

}

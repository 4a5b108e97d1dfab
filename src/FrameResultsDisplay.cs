/*
 * Shows result banners and player text. The strike, spare and split displays also record a stat
 * through the unlock manager each time they are shown. Nothing here hides these objects again.
 */
using MText;
using UnityEngine;

public class FrameResultsDisplay : MonoBehaviour
{
    private GameManager gm;
    public GameObject strike;
    public GameObject spare;
    public GameObject newRecord;
    public GameObject split;

    public Modular3DText playerText;
    public Modular3DText playerWinText;
    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;
    }

    public void DisplayStrike()
    {
        strike.SetActive(true);
        gm.unlockManager.SaveStat("s_Strikes", 1);
    }

    public void DisplaySpare()
    {
        spare.SetActive(true);
        gm.unlockManager.SaveStat("s_Spares", 1);
    }

    public void DisplayNewRecord()
    {
        newRecord.SetActive(true);
    }

    public void DisplaySplit()
    {
        split.SetActive(true);
        gm.unlockManager.SaveStat("s_Split", 1);
    }

    public void DisplayPlayer()
    {
        // The player label appears only with more than one player. currentPlayer is zero-based, so
        // index 0 reads "player 1".
        if (gm.playerCount > 1)
        {
            playerText.Text = "player " + (gm.currentPlayer + 1);
            playerText.UpdateText();
            playerText.gameObject.SetActive(true);
        }
    }

    public void DisplayPlayerWin(int playerNumber)
    {
        // Line breaks stack the message on three lines. The number is shown as passed in, with no
        // offset added.
        playerWinText.Text = "player\n" + playerNumber + "\nwins!";
        playerWinText.UpdateText();
        playerWinText.gameObject.SetActive(true);
    }
}

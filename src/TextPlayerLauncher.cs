/*
 * Shows the current player as a one-based label, such as "p1" for index 0, rewriting the text only
 * when GameManager's currentPlayer changes.
 */
using UnityEngine;
using TMPro;

public class TextPlayerLauncher : MonoBehaviour
{
    GameManager gm;
    public int lastPlayer;
    public TextMeshProUGUI t;

    void Start()
    {
        gm = GameManager.Instance;
    }

    void Update()
    {
        int currentPlayer = gm.currentPlayer;
        if (currentPlayer != lastPlayer)
        {
            t.text = "p" + (currentPlayer + 1);
            lastPlayer = currentPlayer;
        }
    }
}

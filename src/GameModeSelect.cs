/*
 * On start, copies the inspector-chosen gameType into GameManager's CurrentGameType.
 */
using UnityEngine;

public class GameModeSelect : MonoBehaviour
{
    GameManager gm;
    public GameType gameType;
    void Start()
    {
        gm = GameManager.Instance;

        gm.CurrentGameType = gameType;
    }
}

using UnityEngine;

/// <summary>
/// Registers this player's ball launcher with the game manager.
/// </summary>
public class PlayerIdentifier : MonoBehaviour
{
    private GameManager gm;

    public BallLaunchScript ballLauncher;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;
        gm.ballLauncher = ballLauncher;
    }

}

/*
 * Turns its own object off at start when the game manager reports cheats active.
 */
using UnityEngine;

public class DirectionalLightCheck : MonoBehaviour
{
    GameManager gm;
    void Start()
    {
        gm = GameManager.Instance;

        if (gm.cheatsActive)
        {
            gameObject.SetActive(false);
        }
    }
}

/*
 * Holds the nursery's balls, toys and ball cap, and registers itself on the GameManager in Awake
 * so other scripts can reach it from Start onward.
 */
using UnityEngine;

public class NurseryManager : MonoBehaviour
{
    public BowlingBallNursery[] balls;
    public GameObject[] toys;
    public int ballCap = 10;

    GameManager gm;

    private void Awake()
    {
        gm = GameManager.Instance;
        gm.nurseryManager = this;
    }
}

/*
 * Refreshes the player's ball move when a Ball-tagged collider enters. Collect plays a sound,
 * calls the lane manager's refresh and advances a PlayMaker rotation FSM.
 */
using UnityEngine;
using DG.Tweening;

public class Pickup_RefreshMove : MonoBehaviour
{
    private GameManager gm;

    /// <summary>
    /// A value of -1 means unlimited uses. A positive count falls by one per touch, and the pickup
    /// hides when it reaches 0. With 2, the second touch still collects and then hides; starting at
    /// 0 hides on the first touch without collecting.
    /// </summary>
    public int collectTimes = -1;

    public PlayMakerFSM rotateFSM;

    [Header("Audio")]
    public AudioClip clip;
    public float volume = 0.5f;
    public float pitch = 1f;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Ball")
        {
            if (collectTimes > 0)
            {
                collectTimes -= 1;
                Collect();
            }
            if (collectTimes == 0)
            {
                this.gameObject.SetActive(false);
            }
            else if (collectTimes == -1)
            {
                Collect();
            }
        }
    }

    void Collect()
    {
        gm.audioManager.PlayPositioned(clip, transform.position, volume, pitch);
        gm.laneManager.RefreshBallMove();
        rotateFSM.SendEvent("_InputAdvance");
    }

}

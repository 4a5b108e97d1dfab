/*
 * Plays a configured clip at the position of any Ball-tagged collider entering this trigger, using
 * the set volume and pitch, through the GameManager's audio manager.
 */
using UnityEngine;

public class Obstacle_SFXTrigger : MonoBehaviour
{
    private GameManager gm;

    [Header("Audio")]
    public AudioClip clip;
    public float vol;
    public float pitch;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Ball"))
        {
            gm.audioManager.PlayPositioned(clip, other.transform.position, vol, pitch);
        }
    }

}

/*
 * Plays the clip at this object's position with fixed volume and pitch whenever a collider tagged
 * Ball enters its trigger.
 */
using UnityEngine;

public class RingAudioTrigger : MonoBehaviour {

    GameManager gm;
    public AudioClip clip;

    public float vol;
    public float pitch;

    private void Awake() {
        gm = GameManager.Instance;
    }

    private void OnTriggerEnter(Collider other) {

        if (other.CompareTag("Ball")) {
            gm.audioManager.PlayPositioned(clip, transform.position, vol, pitch);
        }
    }
}

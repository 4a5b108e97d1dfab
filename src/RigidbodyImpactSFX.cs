/*
 * Plays a positioned impact sound when a rigidbody tagged Ball hits this object, with volume from
 * impact speed and a random pitch within pitchRange.
 */
using UnityEngine;

public class RigidbodyImpactSFX : MonoBehaviour {

    GameManager gm;
    public Vector2 impactRange = new Vector2(5, 20f);
    public Vector2 pitchRange = new Vector2(0.9f, 1.1f);

    public AudioClip clip;
    public float volumeAdjust;

    private void Start() {
        gm = GameManager.Instance;
    }

    private void OnCollisionEnter(Collision collision) {

        if (!collision.rigidbody) {
            return;
        }

        if (collision.rigidbody.CompareTag("Ball")) {

            // Speed is clamped into impactRange before normalizing, so every hit slower than
            // impactRange.x gives the same value as one at exactly x, and likewise above y.
            float relative = NormalizeValue.Normalize(Mathf.Clamp(collision.relativeVelocity.magnitude, impactRange.x, impactRange.y), impactRange.x, impactRange.y);

            float decibel = HelperMethods.LinearToDecibel(relative);
            
            float linear = HelperMethods.DecibelToLinear(decibel);
            
            float pitch = Random.Range(pitchRange.x, pitchRange.y);
            
            gm.audioManager.PlayPositioned(clip, collision.GetContact(0).point, linear + volumeAdjust, pitch);
        }

    }
}

/*
 * A trigger zone that tints its renderer through a property block and pushes a Ball-tagged
 * rigidbody along its forward or up axis. In continuous mode the push is applied each physics
 * frame of contact, scaled by deltaTime times 48. With triggerOnce, a single push of the full
 * force happens on entry instead. Entry also fires the event, a sound with slightly random pitch,
 * an optional ball effect and a rumble, then blocks repeat entry effects for one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SpeedZone : MonoBehaviour {

    GameManager gm;

    public float force = 10f;

    public bool forceUpward;

    public bool activateBoostFX = true;
    public bool triggerOnce;

    public BallFXType fxType;

    public bool triggered;

    public ForceMode forceMode = ForceMode.Acceleration;

    [Header("Color")]
    public Color color = Color.white;

    [Header("Audio")]
    public AudioClip clip;
    public float volume = 0.5f;
    public float pitch = 1f;

    public Renderer overrideRenderer;
    MaterialPropertyBlock block;
    Renderer rend;

    public UnityEngine.Events.UnityEvent _OnTrigger;

    // Start is called before the first frame update
    void Start() {

        gm = GameManager.Instance;

        if (!overrideRenderer) {
            rend = GetComponentInChildren<Renderer>();
        }
        else {
            rend = overrideRenderer;
        }

        block = new MaterialPropertyBlock();

        rend.GetPropertyBlock(block);

        block.SetColor("_MainColor", color);

        rend.SetPropertyBlock(block);

    }

    private void OnTriggerStay(Collider other) {

        if (other.gameObject.tag == "Ball" && !triggerOnce) {

            if (!forceUpward) {
                // Inside this physics callback deltaTime is the fixed step, so a 0.02-second step
                // scales the force by 0.96.
                other.GetComponentInParent<Rigidbody>().AddForce(transform.forward * force * Time.deltaTime * 48f, forceMode);
            }
            else {
                other.GetComponentInParent<Rigidbody>().AddForce(transform.up * force * Time.deltaTime * 48f, forceMode);
            }
        }
    }

    private void OnTriggerEnter(Collider other) {

        if (other.gameObject.tag == "Ball" && !triggered) {

            _OnTrigger.Invoke();

            float pRand = Random.Range(-0.05f, 0.05f);

            gm.audioManager.PlayPositioned(clip, transform.position, volume, pitch + pRand);

            if (triggerOnce) {

                if (!forceUpward) {
                    other.GetComponentInParent<Rigidbody>().AddForce(transform.forward * force, forceMode);
                }
                else {
                    other.GetComponentInParent<Rigidbody>().AddForce(transform.up * force, forceMode);
                }
            }

            if (activateBoostFX) {
                other.GetComponentInParent<BowlingBall>().PlayFX(fxType);
            }

            // triggered gates only OnTriggerEnter, so the continuous push in OnTriggerStay still
            // applies during the cooldown.
            StartCoroutine(CooldownTimer());

            gm.DoRumble(1, 1);
        }
    }

    IEnumerator CooldownTimer() {

        triggered = true;

        yield return new WaitForSeconds(1f);

        triggered = false;

        yield return null;
    }
}

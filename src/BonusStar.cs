/*
 * A lane collectible whose collected flag is loaded with ES3 under the lane name plus "_star".
 * When a collider tagged Ball enters, it plays a sound, stops the timer, saves through the unlock
 * manager and shows a lane message. It also flattens and hides the star. One second later it
 * explodes the pins around a randomised point, and after three seconds it clears the message.
 */
using DG.Tweening;
using UnityEngine;

public class BonusStar : MonoBehaviour {

    GameManager gm;
    public bool collected;
    Collider col;
    [SerializeField]
    GameObject star;
    public Material collectedMat;
    public Renderer rend;
    public AudioClip clip;
    public float vol;
    public float pitch;
    [SerializeField]
    ParticleSystem particlePickup;
    [SerializeField]
    GameObject shadowParent;
    [Header("Explosion")]
    public float explosionRandomOffset = 1;
    public float explosionRadius = 3;
    public AudioClip clip2;
    public float vol2;
    public float pitch2;
    public float explodeForce = 500;

    void Start() {
        gm = GameManager.Instance;
        col = GetComponent<Collider>();
        // The flag defaults to false when no key is saved. A collected star only swaps its
        // material and can still be triggered.
        collected = ES3.Load<bool>(gm.currentLane.name + "_star", gm.saveName, false);
        if (collected) {
            rend.material = collectedMat;
        }
    }

    void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Ball")) {
            CollectStar();
        }
    }

    void CollectStar() {
        gm.audioManager.PlayPositioned(clip, transform.position, vol, pitch);
        gm.timerManager.StopTimer();
        gm.unlockManager.SaveStar();
        gm.laneMessageManager.DisplayLaneMessageOverride("Pin PIP");
        DOVirtual.DelayedCall(1, () => { ExplodePins();});
        DOVirtual.DelayedCall(3, () => { gm.laneMessageManager.DisplayLaneMessageOverride("");});
        // Disabling the collider stops further trigger entries from collecting again.
        col.enabled = false;
        DOVirtual.DelayedCall(0.25f, () => { star.SetActive(false); });
        // Squashes the star to (3, 0, 0) over 0.15 s, before the 0.25 s call hides it.
        star.transform.DOScale(new Vector3(3, 0, 0), 0.15f).SetEase(Ease.Linear);
        particlePickup.Play();
        shadowParent.SetActive(false);
    }

    private void ExplodePins() {
        // The offset lies within ±explosionRandomOffset on x and z only. Example: 1 moves the
        // point up to one unit each way.
        Vector3 explosionPos = gm.laneManager.pinLocation.position + new Vector3(Random.Range(-explosionRandomOffset, explosionRandomOffset), 0, Random.Range(-explosionRandomOffset, explosionRandomOffset));
        gm.audioManager.PlayPositioned(clip2, explosionPos, vol2, pitch2);
        gm.laneManager.pinSetScript.ExplodePins(explodeForce, explosionPos, explosionRadius);
        gm.GetPoolExplosion(explosionPos);
    }
}

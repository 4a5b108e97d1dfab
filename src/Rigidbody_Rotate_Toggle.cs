/*
 * Rotates a rigidbody by maxRotation about its local axes on activate, and by the negative on
 * deactivate. Each turn is added to the current rotation over time seconds, so repeated
 * activations accumulate. A loop sound fades in while any tween on the rigidbody runs, then fades
 * out over 0.1 seconds when none does and stops after the fade.
 */
using UnityEngine;

using DG.Tweening;

public class Rigidbody_Rotate_Toggle : MonoBehaviour {

    public Vector3 maxRotation = new Vector3(0f, 15f, 0f);

    public Rigidbody targetRB;

    public float time = 0.5f;

    [SerializeField]
    private AudioSource source;

    public float volume;

    // Use this for initialization
    void Start () {

        if (!source) {
            source = GetComponent<AudioSource>();
        }
    }

    // Update is called once per frame
    void Update () {
        if (source == null) {
            return;
        }

        if (DOTween.IsTweening(targetRB) && !source.isPlaying) {
            source.volume = 0;
            source.Play();
            source.DOFade(volume, 0.1f);
        }
        else if (!DOTween.IsTweening(targetRB) && source.isPlaying) {
            source.DOFade(0, 0.1f);
            DOVirtual.DelayedCall(0.1f, () => { source.Stop(); });
        }
    }

    public void ActivateObstacle() {
        targetRB.DORotate(maxRotation, time, RotateMode.LocalAxisAdd).SetEase(Ease.Linear);
    }

    public void DeactivateObstacle() {
        targetRB.DORotate(-maxRotation, time, RotateMode.LocalAxisAdd).SetEase(Ease.Linear);
    }
}

/*
 * Slides a rigidbody between two offsets from this object's position: points[1] on activate and
 * points[0] on deactivate, over time seconds. While any tween on the rigidbody runs, a loop sound
 * fades in to volume; once none does, it fades out and stops.
 */
using UnityEngine;
using DG.Tweening;

public class Rigidbody_Move_Toggle : MonoBehaviour {

    public Vector3[] points;
    public Rigidbody targetRB;

    Vector3 deltaPosition;

    int currentIndex;

    [Header("Controls")] 
    public float time = 1f;

    GameManager gm;
    [SerializeField]
    private AudioSource source;

    public float volume;

	void Start () {

        gm = GameManager.Instance;

        if(!source) {
            source = GetComponent<AudioSource>();
        }
    }

	void Update () {

        if(source != null) {

            if (DOTween.IsTweening(targetRB) && !source.isPlaying) {
                source.volume = 0;
                source.Play();
                source.DOFade(volume, 0.025f);
            }
            else if(!DOTween.IsTweening(targetRB) && source.isPlaying) {
                source.DOFade(0, 0.025f);
                // The stop waits out the 0.025-second fade, so the sound ends at silence.
                DOVirtual.DelayedCall(0.025f, () => { source.Stop(); });
            }
        }
	}

    /// <summary>
    /// points needs at least two entries, since index 1 is read.
    /// </summary>
    public void ActivateObstacle() {
        //Activate will push it forward (first point that isn't at beginning)
        targetRB.DOMove(points[1] + transform.position, time).SetEase(Ease.Linear);
    }

    public void DeactivateObstacle() {
        //Deactivate will pull it back (first point is the beginning)
        targetRB.DOMove(points[0] + transform.position, time).SetEase(Ease.Linear);
    }
}

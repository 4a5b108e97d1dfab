/*
 * Lets a ball pass through a bush. When the ball enters the trigger, a rustle sound plays, the
 * ball gets a drag force opposite its velocity and, if playBallFX is set, its BowlingBall plays an
 * effect. The child also shakes with a DOTween sequence.
 */
using DG.Tweening;
using UnityEngine;

public class Obstacle_Bush : MonoBehaviour
{
    GameManager gm;

    public float slowForce = 100;

    public bool playBallFX;
    public BallFXType ballFXType;

    public float rustleTime = 0.5f;
    public Transform child;

    [Header("Audio")]
    public AudioClip clip;
    public float vol = 1, pitch = 1;

    void Start()
    {
        gm = GameManager.Instance;
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Ball"))
        {
            gm.audioManager.PlayPositioned(clip, transform.position, vol, pitch);

            Rigidbody rb = other.attachedRigidbody;
            // ForceMode.Force applies over the physics step and the force is proportional to
            // velocity, so doubling the ball's speed doubles the push.
            rb.AddForce(-rb.velocity * slowForce, ForceMode.Force);
            Rustle(rustleTime);
            if (playBallFX)
            {
                other.GetComponentInParent<BowlingBall>().PlayFX(ballFXType);
            }
        }
    }

    Sequence seq;
    /// <summary>
    /// Rotates the child on X to -70, then -110, then back to -90 degrees, taking rustleTime, twice
    /// rustleTime and rustleTime again; the durations come from the rustleTime field, so 0.5 gives
    /// 2 seconds in total.
    /// </summary>
    void Rustle(float time)
    {
        seq = DOTween.Sequence();
        seq.Append(child.DORotate(new Vector3(-70, 0, 0), rustleTime));
        seq.Append(child.DORotate(new Vector3(-110, 0, 0), rustleTime * 2));
        seq.Append(child.DORotate(new Vector3(-90, 0, 0), rustleTime));
        seq.Play().SetEase(Ease.Linear);
    }
}

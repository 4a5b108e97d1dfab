/*
 * Moves a rigidbody platform through a chain of transform points with a DOTween sequence that is
 * built once in Start and left paused. After initialDelayTime, the move flag plays or pauses it
 * every frame. Each frame also measures how far the platform moved since the last frame. A zero
 * delta fires a one-shot stop sound, and movement restarts the loop sound. Gizmos draw the points
 * and the lines joining them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Rigidbody_Move : MonoBehaviour {

    public Transform[] points;
    public Rigidbody platform;

    Vector3 deltaPosition;

    [Header("Controls")]
    public bool move;

    public float pathTime = 1f;

    public LoopType loopMode = LoopType.Yoyo;
    public Ease easeType = Ease.Linear;

    public int loops = -1;

    public float initialDelayTime;
    public float endDelayTime;

    public AudioSource moveAudio;
    public AudioSource stopAudio;

    [Header("Gizmos")]
    public Vector3 gizmoSize = new Vector3(0.25f, 0.25f, 0.25f);
    public Color gizmoColor = Color.blue;

    [Header("Info")]
    Vector3 lastPosition;
    bool audioHasPlayed;
    int currentIndex;

    Sequence pathSequence;

    GameManager gm;

    [SerializeField]
    bool initialWaitFinished;

	void Start () {

        //Set to the beginning
        platform.position = points[0].position;

        CreateSequence();

        StartCoroutine(DelayStart());

        lastPosition = transform.position;

        gm = GameManager.Instance;
	}

	void Update () {

        // Until DelayStart sets initialWaitFinished, move is ignored and no delta or audio is
        // tracked.
        if (initialWaitFinished) {
            if (move && !pathSequence.IsPlaying()) {
                pathSequence.Play();
            }

            if (!move && pathSequence.IsPlaying()) {
                pathSequence.Pause();
            }

            UpdateDeltaPosition();

            PlayAudio();
        }
    }

    IEnumerator DelayStart() {
        yield return new WaitForSeconds(initialDelayTime);
        initialWaitFinished = true;
        yield return null;
    }

    private void OnDrawGizmos() {
        //Needs to have a length
        if (points.Length > 0) {

            Vector3 previousPosition = Vector3.zero;

            //Draw my points
            foreach (var point in points) {

                Gizmos.color = gizmoColor;
                Vector3 currentPosition = point.position;

                Gizmos.DrawCube(currentPosition, gizmoSize);

                // The first point has no predecessor, so previousPosition is still zero and no
                // line is drawn; a point sitting exactly at the world origin is treated the same
                // way.
                if (previousPosition != Vector3.zero) {
                    Gizmos.color = gizmoColor;
                    Gizmos.DrawLine(currentPosition, previousPosition);
                }

                previousPosition = point.position;
            }
        }
    }

    void CreateSequence() {

        pathSequence = DOTween.Sequence();

        for(int i = 0; i < points.Length; i++) {

            if(i == 0) {
                // The first tween moves to points[0], where Start already placed the platform, so
                // it acts as a hold of endDelayTime at the start; with Yoyo looping the reversed
                // pass holds there too.
                pathSequence.Append(platform.DOMove(points[i].position, endDelayTime).SetEase(Ease.Linear));
            }
            else {
                pathSequence.Append(platform.DOMove(points[i].position, pathTime).SetEase(Ease.Linear));
            }
        }

        // A loops value of -1 repeats forever in DOTween; the ease set next shapes the timing of
        // the whole sequence as one, while each segment stays linear.
        pathSequence.SetLoops(loops, loopMode);
        pathSequence.SetEase(easeType);

        //We want to start paused
        pathSequence.Pause();
    }

    void PlayAudio() {

        // Audio is handled only when both sources are assigned.
        if (moveAudio && stopAudio) {

            //It just stopped
            if (deltaPosition == Vector3.zero) {

                //Play our stop audio;
                if (!audioHasPlayed) {
                    stopAudio.Play();
                }

                moveAudio.Stop();

                //I've already played it, so
                audioHasPlayed = true;
            }
            else {
                // After a stop sound audioHasPlayed is true; the first moving frame restarts the
                // loop and clears it, so the stop sound can play once at the next halt.
                if (!moveAudio.isPlaying && audioHasPlayed) {
                    //Restart my audio
                    moveAudio.Play();
                    audioHasPlayed = false;
                }
            }
        }
    }

    public void UpdateDeltaPosition() {

        // With time scale at zero the last delta is kept, so a paused game does not read as a halt
        // and fire the stop sound.
        if (Time.timeScale > 0) {
            deltaPosition = (platform.position - lastPosition);
            lastPosition = platform.position;
        }
    }

    /// <summary>
    /// Rewinds the sequence and plays it again from the first point.
    /// </summary>
    public void RestartPath() {
        pathSequence.Restart();
    }
}

/*
 * Runs a one-second countdown as a coroutine, showing the number and playing a tick only in the
 * last ten seconds. When it ends it sends "Time_Out" to the turn-flow state machine and fires
 * timerEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class TimerManager : MonoBehaviour
{
    GameManager gm;
    public MText.Modular3DText text;
    public UnityEvent timerEnd;
    [SerializeField]
    float currentTime;
    Coroutine timerCo;

    [Header("Audio")]
    public AudioClip clip;
    public float volume;
    public float pitch;

    void Start()
    {
        gm = GameManager.Instance;
        StopTimer();
    }

    public void StartTimer(int time)
    {
        // Starting again stops any running countdown, so two never tick at once.
        if (timerCo != null)
        {
            StopCoroutine(timerCo);
        }

        timerCo = StartCoroutine(TimerCountdown(time));
    }

    public void StartTimer()
    {
        if (timerCo != null)
        {
            StopCoroutine(timerCo);
        }

        timerCo = StartCoroutine(TimerCountdown(gm.currentLane.timeLimit));
    }

    public void StopTimer()
    {
        if (timerCo != null)
        {
            StopCoroutine(timerCo);
        }

        text.UpdateText("");
    }

    /// <summary>
    /// Counts down to zero inclusive: a time of 3 shows 3, 2, 1, 0 a second apart, so the time-out
    /// arrives about four seconds after the start.
    /// </summary>
    IEnumerator TimerCountdown(int time)
    {
        currentTime = time;
        while (currentTime >= 0)
        {
            if (currentTime <= 10)
            {
                text.UpdateText(currentTime.ToString());
                gm.audioManager.PlayLocal(clip, volume, pitch);
            }
            currentTime--;
            yield return new WaitForSeconds(1);
        }
        gm.turnFlowFSM.SendEvent("Time_Out");
        timerEnd.Invoke();
        yield return null;
    }
}

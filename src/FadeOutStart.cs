/*
 * Waits initialWaitTime seconds of real time after Start, unaffected by time scale, then asks the
 * game manager for a fade of the chosen type lasting the given number of seconds.
 */
using System.Collections;
using UnityEngine;

public class FadeOutStart : MonoBehaviour
{
    private GameManager gm;
    public float time = 1f;
    public float initialWaitTime = 0.5f;
    public FadeType fadeType;
    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;
        StartCoroutine(WaitFade());
    }

    IEnumerator WaitFade()
    {
        yield return new WaitForSecondsRealtime(initialWaitTime);
        gm.StartFade(fadeType, time);
        yield return null;
    }

}

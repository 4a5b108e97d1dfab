using DG.Tweening;
using UnityEngine;

/// <summary>
/// Thin wrappers for PlayMaker actions, forwarding to the GameManager's AudioManager.
/// </summary>
public class AudioManager_PlaymakerInterface : MonoBehaviour
{
    GameManager gm;

    private void Start()
    {
        gm = GameManager.Instance;
    }

    public void PlayPositioned(AudioClip clip, float volume, float pitch)
    {
        if (!gm)
        {
            gm = GameManager.Instance;
        }
        // Uses this object's position at the moment of the call.
        gm.audioManager.PlayPositioned(clip, transform.position, volume, pitch);
    }
    public void PlayPositioned(AudioClip clip, GameObject positionObj, float volume, float pitch)
    {
        if (!gm)
        {
            gm = GameManager.Instance;
        }
        gm.audioManager.PlayPositioned(clip, positionObj.transform.position, volume, pitch);
    }
    public void PlayPositioned(AudioClip clip, Vector3 position, float volume, float pitch)
    {
        if (!gm)
        {
            gm = GameManager.Instance;
        }
        gm.audioManager.PlayPositioned(clip, position, volume, pitch);
    }
    public void PlayPositioned(AudioClip clip, Vector3 position, float volume, float pitch, bool singleClipInstance)
    {
        if (!gm)
        {
            gm = GameManager.Instance;
        }
        gm.audioManager.PlayPositioned(clip, position, volume, pitch, singleClipInstance);
    }
    public void PlayPositioned(AudioClip clip, GameObject objPos, float volume, float pitch, bool singleClipInstance)
    {
        if (!gm)
        {
            gm = GameManager.Instance;
        }
        gm.audioManager.PlayPositioned(clip, objPos, volume, pitch, singleClipInstance);
    }

    //Local
    public void PlayLocal(AudioClip clip, float volume, float pitch)
    {
        // gm is fetched lazily here, since PlayMaker can call this before Start has run.
        if (!gm)
        {
            gm = GameManager.Instance;
        }
        gm.audioManager.PlayLocal(clip, volume, pitch);
    }
    //For debugging
    public void PlayLocalTest(AudioClip clip)
    {
        if (!gm)
        {
            gm = GameManager.Instance;
        }
        gm.audioManager.PlayLocal(clip, 0.6f, 1);
    }
    //Local Delay Timer
    public void PlayLocalDelay(AudioClip clip, float volume, float pitch, float delay)
    {
        if (!gm)
        {
            gm = GameManager.Instance;
        }
        // The lambda uses the gm field when the delay ends, not when the call is made.
        DOVirtual.DelayedCall(delay, () => { gm.audioManager.PlayLocal(clip, volume, pitch); });
    }

    public void DoRumbleUp(float endIntensity, float time)
    {
        if (!gm)
        {
            gm = GameManager.Instance;
        }
        gm.DoRumbleUp(endIntensity, time);
    }

    public void PlayExplosion(GameObject obj)
    {
        if (!gm)
        {
            gm = GameManager.Instance;
        }
        gm.GetPoolExplosion(obj.transform.position);
    }
    public void PlayExplosion(GameObject obj, float scale)
    {
        if (!gm)
        {
            gm = GameManager.Instance;
        }
        // The scale is applied uniformly on all three axes.
        gm.GetPoolExplosion(obj.transform.position, new Vector3(scale, scale, scale));
    }

}

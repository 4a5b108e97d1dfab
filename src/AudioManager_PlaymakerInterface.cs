/*
 * Exposes the audio manager's playback and a few GameManager effects as plain public methods for
 * PlayMaker to call from an object. Each wrapper fetches the GameManager through GetGM, then
 * forwards to gm.audioManager or to GameManager itself. The positioned overloads without a
 * position argument use this object's own transform.
 */
using DG.Tweening;
using UnityEngine;

public class AudioManager_PlaymakerInterface : MonoBehaviour
{
    GameManager gm;

    private void Start()
    {
        gm = GameManager.Instance;
    }

    /// <summary>
    /// gm is fetched lazily here, since PlayMaker can call any wrapper before Start has run.
    /// </summary>
    private GameManager GetGM()
    {
        if (!gm)
        {
            gm = GameManager.Instance;
        }
        return gm;
    }

    public void PlayPositioned(AudioClip clip, float volume, float pitch)
    {
        GetGM().audioManager.PlayPositioned(clip, transform.position, volume, pitch);
    }
    public void PlayPositioned(AudioClip clip, GameObject positionObj, float volume, float pitch)
    {
        // The GameObject's position is read once at call time, so the sound does not follow the
        // object afterwards.
        GetGM().audioManager.PlayPositioned(clip, positionObj.transform.position, volume, pitch);
    }
    public void PlayPositioned(AudioClip clip, Vector3 position, float volume, float pitch)
    {
        GetGM().audioManager.PlayPositioned(clip, position, volume, pitch);
    }
    public void PlayPositioned(AudioClip clip, Vector3 position, float volume, float pitch, bool singleClipInstance)
    {
        GetGM().audioManager.PlayPositioned(clip, position, volume, pitch, singleClipInstance);
    }
    public void PlayPositioned(AudioClip clip, GameObject objPos, float volume, float pitch, bool singleClipInstance)
    {
        GetGM().audioManager.PlayPositioned(clip, objPos, volume, pitch, singleClipInstance);
    }

    //Local
    public void PlayLocal(AudioClip clip, float volume, float pitch)
    {
        GetGM().audioManager.PlayLocal(clip, volume, pitch);
    }
    //For debugging
    public void PlayLocalTest(AudioClip clip)
    {
        GetGM().audioManager.PlayLocal(clip, 0.6f, 1);
    }
    //Local Delay Timer
    public void PlayLocalDelay(AudioClip clip, float volume, float pitch, float delay)
    {
        // GetGM is called first so that the gm field is filled; the delayed lambda reads that
        // field when it fires, not at the time of this call.
        GetGM();
        DOVirtual.DelayedCall(delay, () => { gm.audioManager.PlayLocal(clip, volume, pitch); });
    }

    public void DoRumbleUp(float endIntensity, float time)
    {
        GetGM().DoRumbleUp(endIntensity, time);
    }

    public void PlayExplosion(GameObject obj)
    {
        GetGM().GetPoolExplosion(obj.transform.position);
    }
    public void PlayExplosion(GameObject obj, float scale)
    {
        // A single float is turned into a uniform scale; for example, 2 becomes (2, 2, 2).
        GetGM().GetPoolExplosion(obj.transform.position, new Vector3(scale, scale, scale));
    }

}

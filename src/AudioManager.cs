/*
 * Plays sound effects from two pools of AudioSources and drives one ambience/BGM source, the mixer
 * volumes and MIDI hooks. Each PlayLocal and PlayPositioned overload checks its pool first. In
 * single-instance mode it then restarts a source already playing the same clip or takes the first
 * idle one; otherwise it picks a source round-robin from the totalPlayed counter that both pools
 * share. The ambience methods all act on ambienceSource: coroutine fades keep their handles in
 * ambiCo and ambiCo_fadein so a new fade can stop the old one, and lastAmbiClip lets
 * AmbienceTransitionClip skip a repeated clip. Start pushes saved volume levels to the mixer.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Profiling;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Cached from GameManager.Instance in Start. StartCustomMidi and StopCustomMidi reach the lane
    /// manager through it, so they must not run before Start.
    /// </summary>
    private GameManager gm;

    /// <summary>
    /// Pool for non-positioned sounds, used by the PlayLocal overloads; a null or empty array makes
    /// them log a warning and play nothing.
    /// </summary>
    public AudioSource[] sources;
    /// <summary>
    /// Pool for the PlayPositioned overloads; each chosen source has its transform moved to the
    /// requested world position before it plays.
    /// </summary>
    public AudioSource[] positionedSources;
    /// <summary>
    /// Shared by both pools. Every play that takes an idle or round-robin source bumps it, and the
    /// round-robin pick is totalPlayed modulo the pool length, so plays on one pool shift which
    /// source the other pool picks next.
    /// </summary>
    int totalPlayed = 0;
    /// <summary>
    /// When true, the overloads without a singleInstance parameter restart a source already playing
    /// the same clip instead of layering a second copy, and they prefer an idle source over the
    /// round-robin one.
    /// </summary>
    public bool singleClipInstance;
    public AudioMixer mixer;

    [Header("Ambience")]
    public AudioMixerSnapshot[] snapshots;
    /// <summary>
    /// The one source that every ambience, BGM, pause and MIDI method acts on; its clip, volume and
    /// pitch are what the fades read and overwrite.
    /// </summary>
    public AudioSource ambienceSource;
    public AudioClip bgmClips;
    /// <summary>
    /// Handle of the running StartTransitionAmbience coroutine, kept so that a newer transition can
    /// stop it.
    /// </summary>
    Coroutine ambiCo;
    /// <summary>
    /// Handle of the running fade-in or fade-out. The transition coroutine also stores its nested
    /// FadeIn here, so BGMFadeIn, BGMFadeOut and a new transition can stop whichever fade is
    /// active.
    /// </summary>
    Coroutine ambiCo_fadein;
    /// <summary>
    /// Clip most recently requested for ambienceSource, or null after a fade-out, tween fade-out or
    /// MIDI start; only AmbienceTransitionClip reads it, to skip a repeat.
    /// </summary>
    AudioClip lastAmbiClip;

    [Header("Misc")]
    public AudioSource underwaterLoop;

    public MidiLoadFromGameFolder midiScript;

    // Start is called before the first frame update
    private void Start()
    {
        gm = GameManager.Instance;

        //Load Audio Prefs
        var volMain = ES3.Load<float>("o_VolumeMain", gm.saveName, 0.7f);
        // ES3.Load returns its third argument when the key is missing from the save file, so a
        // first run starts at 0.7 main, 1 SFX and 0.3 BGM before the values are converted and sent
        // to the mixer.
        var sfxVol = ES3.Load<float>("o_VolumeSFX", gm.saveName, 1);
        var bgmVol = ES3.Load<float>("o_VolumeBGM", gm.saveName, 0.3f);
        SetVolumeMain(volMain);
        SetVolumeSFX(sfxVol);
        SetVolumeBGM(bgmVol);
    }

    #region AudioClip Playback
    /// <summary>
    /// With one argument only the clip changes: the chosen source keeps whatever volume and pitch
    /// an earlier call left on it.
    /// </summary>
    public void PlayLocal(AudioClip clip)
    {
        // Null and empty pools are checked separately, since reading Length on a null array would
        // throw; both cases just warn and return.
        if(sources == null)
        {
            Debug.LogWarning(name + " : No AudioSource found !");
            return;
        }else if(sources.Length == 0)
        {
            Debug.LogWarning(name + " : No AudioSource found !");
            return;
        }
      
        // -1 means no idle source has been found yet. It stays -1 when single-instance mode is
        // off, which sends the call to the round-robin branch.
        int sourceIndex = -1;
        //If singleClip or ambience override..
        if (singleClipInstance)
        {
            // Scans in index order. The first idle source is remembered, but a playing source with
            // the same clip ends the call at once, even if an idle one was found earlier. Example
            // with A idle and B playing this clip: sourceIndex becomes 0, then B is restarted and
            // A stays unused.
            for (int i = 0; i < sources.Length; i++)
            {
                //Stop playing same clip
                if (sources[i].isPlaying == false)
                {
                    if (sourceIndex == -1)
                    {
                        sourceIndex = i;
                    }
                }
                else if (sources[i].clip == clip)
                {
                    // Play on a source that is already playing restarts the clip from its
                    // beginning, so a repeat request cuts the old instance short instead of
                    // stacking a second copy.
                    sources[i].Play();
                    return;
                }

            }

        }

        // An idle source was found; the counter is still bumped so the round-robin position moves
        // on as well.
        if (sourceIndex > -1)
        {
            totalPlayed++;
            sources[sourceIndex].clip = clip;
            sources[sourceIndex].Play();
        }
        else
        {
            // Round-robin pick, used when single-instance mode is off or every source is busy with
            // other clips; the chosen source may still be playing and is cut off. Example: 3
            // sources and totalPlayed 4 give index 1, and totalPlayed becomes 5.
            AudioSource audioSource = sources[totalPlayed++ % sources.Length];
            audioSource.clip = clip;
            audioSource.Play();
        }
        

    }
    /// <summary>
    /// Same selection as the one-argument overload, but it also sets volume; pitch stays as earlier
    /// calls left it, including on the restart path.
    /// </summary>
    public void PlayLocal(AudioClip clip, float volume)
    {

        if (sources == null)
        {
            Debug.LogWarning(name + " : No AudioSource found !");
            return;
        }
        else if (sources.Length == 0)
        {
            Debug.LogWarning(name + " : No AudioSource found !");
            return;
        }

        int sourceIndex = -1;
        //If singleClip or ambience override..
        if (singleClipInstance)
        {
            for (int i = 0; i < sources.Length; i++)
            {
                //Stop playing same clip
                if (sources[i].isPlaying == false)
                {
                    if (sourceIndex == -1)
                    {
                        sourceIndex = i;
                    }
                }
                else if (sources[i].clip == clip)
                {
                    sources[i].volume = volume;
                    sources[i].Play();
                    return;
                }

            }

        }

        if (sourceIndex > -1)
        {
            totalPlayed++;
            sources[sourceIndex].volume = volume;
            sources[sourceIndex].clip = clip;
            sources[sourceIndex].Play();
        }
        else
        {
            AudioSource audioSource = sources[totalPlayed++ % sources.Length];
            audioSource.volume = volume;
            audioSource.clip = clip;
            audioSource.Play();
        }
        

    }
    /// <summary>
    /// Sets both volume and pitch on whichever source is chosen, so the result does not depend on
    /// what earlier calls left behind.
    /// </summary>
    public void PlayLocal(AudioClip clip, float volume, float pitch)
    {

        if (sources == null)
        {
            Debug.LogWarning(name + " : No AudioSource found !");
            return;
        }
        else if (sources.Length == 0)
        {
            Debug.LogWarning(name + " : No AudioSource found !");
            return;
        }

        int sourceIndex = -1;
        //If singleClip or ambience override..
        if (singleClipInstance)
        {
            for (int i = 0; i < sources.Length; i++)
            {
                //Stop playing same clip
                if (sources[i].isPlaying == false)
                {
                    if(sourceIndex == -1)
                    {
                        sourceIndex = i;
                    }                  
                }
                else if (sources[i].clip == clip)
                {                    
                    sources[i].volume = volume;
                    sources[i].pitch = pitch;
                    sources[i].Play();
                    return;
                }
                
            }
            
        }

        if(sourceIndex > -1)
        {
            totalPlayed++;
            sources[sourceIndex].volume = volume;
            sources[sourceIndex].pitch = pitch;
            sources[sourceIndex].clip = clip;
            sources[sourceIndex].Play();

        }
        else
        {
            AudioSource audioSource = sources[totalPlayed++ % sources.Length];
            audioSource.volume = volume;
            audioSource.pitch = pitch;
            audioSource.clip = clip;
            audioSource.Play();
        }
        

    }
   /// <summary>
   /// Same as the three-value overload, except that the per-call singleInstance flag decides the
   /// mode and the singleClipInstance field is ignored.
   /// </summary>
   public void PlayLocal(AudioClip clip, float volume, float pitch, bool singleInstance)
    {

        if (sources == null)
        {
            Debug.LogWarning(name + " : No AudioSource found !");
            return;
        }
        else if (sources.Length == 0)
        {
            Debug.LogWarning(name + " : No AudioSource found !");
            return;
        }

        int sourceIndex = -1;
        //If singleClip or ambience override..
        if (singleInstance)
        {
            for (int i = 0; i < sources.Length; i++)
            {
                //Stop playing same clip
                if (sources[i].isPlaying == false)
                {
                    if (sourceIndex == -1)
                    {
                        sourceIndex = i;
                    }
                }
                else if (sources[i].clip == clip)
                {
                    sources[i].volume = volume;
                    sources[i].pitch = pitch;
                    sources[i].Play();
                    return;
                }

            }

        }

        if (sourceIndex > -1)
        {
            totalPlayed++;
            sources[sourceIndex].volume = volume;
            sources[sourceIndex].pitch = pitch;
            sources[sourceIndex].clip = clip;
            sources[sourceIndex].Play();

        }
        else
        {
            AudioSource audioSource = sources[totalPlayed++ % sources.Length];
            audioSource.clip = clip;
            audioSource.volume = volume;
            audioSource.pitch = pitch;
            audioSource.Play();
        }
        

    }
    /// <summary>
    /// DOVirtual.DelayedCall runs the play after delay seconds, so it uses the singleClipInstance
    /// value at that later moment, not the value at the time of this call.
    /// </summary>
    public void PlayLocalDelayed(AudioClip clip, float volume, float pitch, float delay)
    {
        DOVirtual.DelayedCall(delay, () => { PlayLocal(clip, volume, pitch); });
    }
    /// <summary>
    /// Positioned plays without a volume or pitch argument reset both to 1, so a source reused from
    /// an earlier call never inherits its settings.
    /// </summary>
    public void PlayPositioned(AudioClip clip, Vector3 pos)
    {

        if (positionedSources == null)
        {
            Debug.LogWarning(name + " : No AudioSource found !");
            return;
        }
        else if (positionedSources.Length == 0)
        {
            Debug.LogWarning(name + " : No AudioSource found !");
            return;
        }

        int sourceIndex = -1;
        //If singleClip or ambience override..
        if (singleClipInstance)
        {
            for (int i = 0; i < positionedSources.Length; i++)
            {
                //Stop playing same clip
                if (positionedSources[i].isPlaying == false)
                {
                    if (sourceIndex == -1)
                    {
                        sourceIndex = i;
                    }
                }
                else if (positionedSources[i].clip == clip)
                {
                    // The restarted source is moved to the new position, so the sound jumps there
                    // instead of staying where it first played.
                    positionedSources[i].transform.position = pos;
                    positionedSources[i].volume = 1;
                    positionedSources[i].pitch = 1;
                    positionedSources[i].Play();
                    return;
                }

            }

        }

        if (sourceIndex > -1)
        {
            positionedSources[sourceIndex].transform.position = pos;
            totalPlayed++;
            positionedSources[sourceIndex].clip = clip;
            positionedSources[sourceIndex].volume = 1;
            positionedSources[sourceIndex].pitch = 1;
            positionedSources[sourceIndex].Play();
        }
        else
        {
            // Indexes this pool with the same counter the local pool uses. Example: 4 positioned
            // sources and totalPlayed 6 give index 2, even if local plays raised the counter to 6.
            AudioSource source = positionedSources[totalPlayed++ % positionedSources.Length];
            source.transform.position = pos;
            source.clip = clip;
            source.volume = 1;
            source.pitch = 1;
            source.Play();
        }
        
    }
    /// <summary>
    /// Like the two-argument version but with a caller-given volume; pitch is still forced to 1.
    /// </summary>
    public void PlayPositioned(AudioClip clip, Vector3 pos, float volume)
    {

        if (positionedSources == null)
        {
            Debug.LogWarning(name + " : No AudioSource found !");
            return;
        }
        else if (positionedSources.Length == 0)
        {
            Debug.LogWarning(name + " : No AudioSource found !");
            return;
        }

        int sourceIndex = -1;
        //If singleClip or ambience override..
        if (singleClipInstance)
        {
            for (int i = 0; i < positionedSources.Length; i++)
            {
                //Stop playing same clip
                if (positionedSources[i].isPlaying == false)
                {
                    if (sourceIndex == -1)
                    {
                        sourceIndex = i;
                    }
                }
                else if (positionedSources[i].clip == clip)
                {
                    positionedSources[i].transform.position = pos;
                    positionedSources[i].volume = volume;
                    positionedSources[i].pitch = 1;
                    positionedSources[i].Play();
                    return;
                }

            }

        }

        if (sourceIndex > -1)
        {
            positionedSources[sourceIndex].transform.position = pos;
            totalPlayed++;
            positionedSources[sourceIndex].clip = clip;
            positionedSources[sourceIndex].volume = volume;
            positionedSources[sourceIndex].pitch = 1;
            positionedSources[sourceIndex].Play();
        }
        else
        {
            AudioSource source = positionedSources[totalPlayed++ % positionedSources.Length];
            source.transform.position = pos;
            source.clip = clip;
            source.volume = volume;
            source.pitch = 1;
            source.Play();
        }
        

    }
    /// <summary>
    /// Honors the singleClipInstance field; the overload with a singleInstance argument chooses the
    /// mode per call instead.
    /// </summary>
    public void PlayPositioned(AudioClip clip, Vector3 pos, float volume, float pitch)
    {

        if (positionedSources == null)
        {
            Debug.LogWarning(name + " : No AudioSource found !");
            return;
        }
        else if (positionedSources.Length == 0)
        {
            Debug.LogWarning(name + " : No AudioSource found !");
            return;
        }

        int sourceIndex = -1;
        //If singleClip or ambience override..
        if (singleClipInstance)
        {
            for (int i = 0; i < positionedSources.Length; i++)
            {
                //Stop playing same clip
                if (positionedSources[i].isPlaying == false)
                {
                    if (sourceIndex == -1)
                    {
                        sourceIndex = i;
                    }
                }
                else if (positionedSources[i].clip == clip)
                {
                    positionedSources[i].transform.position = pos;
                    positionedSources[i].volume = volume;
                    positionedSources[i].pitch = pitch;
                    positionedSources[i].Play();
                    return;
                }

            }

        }

        if (sourceIndex > -1)
        {
            positionedSources[sourceIndex].transform.position = pos;
            totalPlayed++;
            positionedSources[sourceIndex].clip = clip;
            positionedSources[sourceIndex].volume = volume;
            positionedSources[sourceIndex].pitch = pitch;
            positionedSources[sourceIndex].Play();
        }
        else
        {
            AudioSource source = positionedSources[totalPlayed++ % positionedSources.Length];
            source.transform.position = pos;
            source.clip = clip;
            source.volume = volume;
            source.pitch = pitch;
            source.Play();
        }
        

    }
    public void PlayPositioned(AudioClip clip, Vector3 pos, float volume, float pitch, bool singleInstance)
    {

        if (positionedSources == null)
        {
            Debug.LogWarning(name + " : No AudioSource found !");
            return;
        }
        else if (positionedSources.Length == 0)
        {
            Debug.LogWarning(name + " : No AudioSource found !");
            return;
        }

        int sourceIndex = -1;
        //If singleClip or ambience override..
        if (singleInstance)
        {
            for (int i = 0; i < positionedSources.Length; i++)
            {
                //Stop playing same clip
                if (positionedSources[i].isPlaying == false)
                {
                    if (sourceIndex == -1)
                    {
                        sourceIndex = i;
                    }
                }
                else if (positionedSources[i].clip == clip)
                {
                    positionedSources[i].transform.position = pos;
                    positionedSources[i].volume = volume;
                    positionedSources[i].pitch = pitch;
                    positionedSources[i].Play();
                    return;
                }

            }

        }

        if (sourceIndex > -1)
        {
            positionedSources[sourceIndex].transform.position = pos;
            totalPlayed++;
            positionedSources[sourceIndex].clip = clip;
            positionedSources[sourceIndex].volume = volume;
            positionedSources[sourceIndex].pitch = pitch;
            positionedSources[sourceIndex].Play();
        }
        else
        {
            AudioSource source = positionedSources[totalPlayed++ % positionedSources.Length];
            source.transform.position = pos;
            source.clip = clip;
            source.volume = volume;
            source.pitch = pitch;
            source.Play();
        }
        

    }
    public void PlayPositioned(AudioClip clip, GameObject objPos, float volume, float pitch, bool singleInstance)
    {

        if (positionedSources == null)
        {
            Debug.LogWarning(name + " : No AudioSource found !");
            return;
        }
        else if (positionedSources.Length == 0)
        {
            Debug.LogWarning(name + " : No AudioSource found !");
            return;
        }

        // The position is read once here, so the sound stays put if objPos moves afterwards;
        // objPos must not be null.
        Vector3 pos = objPos.transform.position;
        int sourceIndex = -1;
        //If singleClip or ambience override..
        if (singleInstance)
        {
            for (int i = 0; i < positionedSources.Length; i++)
            {
                //Stop playing same clip
                if (positionedSources[i].isPlaying == false)
                {
                    if (sourceIndex == -1)
                    {
                        sourceIndex = i;
                    }
                }
                else if (positionedSources[i].clip == clip)
                {
                    positionedSources[i].transform.position = pos;
                    positionedSources[i].volume = volume;
                    positionedSources[i].pitch = pitch;
                    positionedSources[i].Play();
                    return;
                }

            }

        }

        if (sourceIndex > -1)
        {
            positionedSources[sourceIndex].transform.position = pos;
            totalPlayed++;
            positionedSources[sourceIndex].clip = clip;
            positionedSources[sourceIndex].volume = volume;
            positionedSources[sourceIndex].pitch = pitch;
            positionedSources[sourceIndex].Play();
        }
        else
        {
            AudioSource source = positionedSources[totalPlayed++ % positionedSources.Length];
            source.transform.position = pos;
            source.clip = clip;
            source.volume = volume;
            source.pitch = pitch;
            source.Play();
        }
    }

    /// <summary>
    /// Crossfades the ambience source to a new clip. Asking for the clip recorded last returns
    /// early, so repeated calls don't restart it. The other fades on the ambience source record
    /// their clip too (none after a fade-out or stop), so a clip they replaced can come back.
    /// </summary>
    public void AmbienceTransitionClip(AudioClip clip, float fadeTime, float volume, float pitch)
    {
        //Dont fade in same clip!
        if (clip == lastAmbiClip)
        {
            Debug.Log("Ambience clip is already playing: " + clip);
            return;
        }
        // Stopping only the transition coroutine is enough, because the new transition stops any
        // fade held in ambiCo_fadein as it starts.
        if (ambiCo != null) StopCoroutine(ambiCo);
        ambiCo = StartCoroutine(StartTransitionAmbience(ambienceSource, fadeTime, clip, volume, pitch));
        // Recorded at once, before the fade-out ends, so a repeat request that arrives during the
        // fade is also skipped.
        lastAmbiClip = clip;
    }

    /// <summary>
    /// Restarts ambienceSource from volume 0 and fades it up toward volume. fadeTime is passed as
    /// the lerp rate, so a larger value fades faster.
    /// </summary>
    public void BGMFadeIn(AudioClip clip, float fadeTime, float volume)
    {
        if (ambiCo_fadein != null) StopCoroutine(ambiCo_fadein);
        ambiCo_fadein = StartCoroutine(FadeInZero(ambienceSource, fadeTime, volume));
        ambienceSource.clip = clip;
        lastAmbiClip = clip;
    }

    /// <summary>
    /// Clearing lastAmbiClip lets a later AmbienceTransitionClip bring back the clip that was faded
    /// out.
    /// </summary>
    public void BGMFadeOut(float fadeTime)
    {
        if (ambiCo_fadein != null) StopCoroutine(ambiCo_fadein);
        ambiCo_fadein = StartCoroutine(FadeOut(ambienceSource, fadeTime));
        lastAmbiClip = null;
    }

    /// <summary>
    /// Two-phase crossfade on one source: it lerps the volume down, swaps clip and pitch and
    /// restarts, then hands off to FadeIn. speed is a rate multiplied by Time.deltaTime, not a
    /// duration. It must be above 0, since at 0 the volume never changes and the loop never ends.
    /// </summary>
    IEnumerator StartTransitionAmbience(AudioSource source, float speed, AudioClip newClip, float targetVol, float targetPitch)
    {
        //Stop existing fadeIn
        if (ambiCo_fadein != null) StopCoroutine(ambiCo_fadein);
        //Fadeout existing AND fade in new clip
        float curVol = source.volume;
        while (curVol > 0.01)
        {
            // Each frame the volume keeps the fraction 1 - speed*deltaTime of itself. Example:
            // volume 0.5, speed 2 and a 0.02 s frame give t = 0.04 and a new volume of 0.48. Once
            // speed*deltaTime reaches 1, Lerp clamps t and the volume hits 0 in one frame.
            curVol = Mathf.Lerp(curVol, 0, speed * Time.deltaTime);
            source.volume = curVol;
            yield return new WaitForEndOfFrame();
        }

        //Swap clip
        source.volume = 0;
        // The clip is swapped only after the volume is forced to 0, so the new clip starts silent
        // and FadeIn raises it from there.
        source.clip = newClip;
        source.pitch = targetPitch;
        source.Play();

        //Fade in new clip
        ambiCo_fadein = StartCoroutine(FadeIn(source, speed, targetVol));

        yield return null;

    }

    /// <summary>
    /// Fades from the current volume, unlike FadeInZero. If the volume is already above the target
    /// or within 0.01 below it, the loop is skipped and the volume is set to the target at once,
    /// which can lower it.
    /// </summary>
    IEnumerator FadeIn(AudioSource source, float speed, float targetVol)
    {     
        // The 0.01 margin ends the exponential approach, which never reaches the target exactly.
        // Example: with target 0.8 the loop stops once the volume passes 0.79, and the volume then
        // snaps to 0.8.
        while (source.volume < targetVol - 0.01f)
        {
            source.volume = Mathf.Lerp(source.volume, targetVol, speed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        source.volume = targetVol;
        yield return null;
    }
    IEnumerator FadeOut(AudioSource source, float speed)
    {
        // An exponential lerp never reaches 0 exactly. The loop stops below 0.01; the volume is
        // then snapped to 0 and the source stopped.
        while (source.volume > 0.01)
        {
            source.volume = Mathf.Lerp(source.volume, 0, speed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        source.volume = 0;
        source.Stop();
        yield return null;
    }
    /// <summary>
    /// Forces the volume to 0 and calls Play first, so the source always restarts from the
    /// beginning of its clip before fading up.
    /// </summary>
    IEnumerator FadeInZero(AudioSource source, float speed, float targetVol)
    {
        source.volume = 0;
        source.Play();
        while (source.volume < targetVol - 0.01f)
        {
            source.volume = Mathf.Lerp(source.volume, targetVol, speed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        source.volume = targetVol;
        yield return null;
    }

    /// <summary>
    /// Blends the mixer into snapshots[index] over time seconds; an index outside the array throws
    /// IndexOutOfRangeException.
    /// </summary>
    public void SnapShotTransition(int index, float time)
    {
        snapshots[index].TransitionTo(time);
    }

    /// <summary>
    /// Tween-based counterpart to BGMFadeIn: the source is stopped, set to volume 0 and started
    /// again while DOTween raises the volume to vol over time seconds. Ease.InExpo keeps the volume
    /// near 0 for most of the tween and raises it sharply at the end.
    /// </summary>
    public void BGMTweenFadeIn(AudioClip clip, float vol, float time)
    {     
        ambienceSource.Stop();
        ambienceSource.clip = clip;
        ambienceSource.volume = 0;
        ambienceSource.DOFade(vol, time).SetEase(Ease.InExpo);
        ambienceSource.Play();
        lastAmbiClip = clip;
    }
    /// <summary>
    /// Fades to 0 without stopping the source, so the source keeps playing silently; clearing
    /// lastAmbiClip lets AmbienceTransitionClip accept the same clip again.
    /// </summary>
    public void BGMTweenFadeOut(float time)
    {
        ambienceSource.DOFade(0, time);
        lastAmbiClip = null;
    }
    #endregion

    /// <summary>
    /// true halves the ambience volume and false doubles it, each starting from the volume at the
    /// moment of the call and taking 0.5 s. SetUpdate(true) runs the tweens on unscaled time, so
    /// they still move while Time.timeScale is 0. The level only returns when calls alternate and
    /// each tween finishes: 0.4 goes to 0.2 and back to 0.4.
    /// </summary>
    public void ToggleAudioPause(bool toggle)
    {
        if (toggle == true)
        {
            ambienceSource.DOFade(ambienceSource.volume * 0.5f, 0.5f).SetUpdate(true).SetEase(Ease.InOutExpo);
        }
        else if (toggle == false)
        {
            ambienceSource.DOFade(ambienceSource.volume * 2, 0.5f).SetUpdate(true).SetEase(Ease.InOutExpo);
        }
    }
    #region vol changes
    /// <summary>
    /// The incoming value is linear, and HelperMethods.LinearToDecibel converts it before it is
    /// written to the exposed mixer parameter. That parameter name must match one defined on the
    /// mixer, or SetFloat returns false and changes nothing.
    /// </summary>
    public void SetVolumeMain(float vol)
    {
        float dbValue = HelperMethods.LinearToDecibel(vol);
        mixer.SetFloat("VolMain", dbValue);
        Debug.Log("VolumeSet: " + dbValue);
    }
    public void SetVolumeSFX(float vol)
    {
        float dbValue = HelperMethods.LinearToDecibel(vol);
        mixer.SetFloat("VolSFX", dbValue);
    }
    public void SetVolumeBGM(float vol)
    {
        float dbValue = HelperMethods.LinearToDecibel(vol);
        mixer.SetFloat("VolBGM", dbValue);
    }
    #endregion

    /// <summary>
    /// Stops ambienceSource and clears lastAmbiClip before handing over to the MIDI script, so a
    /// later AmbienceTransitionClip is not skipped as a repeat of the clip that was playing.
    /// </summary>
    public void StartCustomMidi()
    {
        ambienceSource.Stop();
        lastAmbiClip = null;
        midiScript.UpdateMidiFolder();
        gm.laneManager.currentBGMScript.StartBGM();
    }
    /// <summary>
    /// Stops the external MIDI player, then calls StartBGM on gm.laneManager.currentBGMScript, the
    /// same call StartCustomMidi ends with.
    /// </summary>
    public void StopCustomMidi()
    {
        midiScript.externalPlayer.MPTK_Stop();
        gm.laneManager.currentBGMScript.StartBGM();
    }
    /// <summary>
    /// Calls ShuffleFileLists before PlayMidi(0), so index 0 refers to the lists as the shuffle
    /// left them.
    /// </summary>
    public void ShuffleMidi()
    {
        midiScript.ShuffleFileLists();
        midiScript.PlayMidi(0);
    }

}

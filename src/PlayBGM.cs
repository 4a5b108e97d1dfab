/*
 * Starts the background music for a scene and registers itself on the lane manager as the current
 * music script. When custom MIDI is off or overrideMIDI is set, it fades in an audio clip;
 * otherwise it hands over to the MIDI player. Start also copies ballIndexOverride into both the
 * GameManager's override and its current ball index.
 */
using UnityEngine;

public class PlayBGM : MonoBehaviour
{
    private GameManager gm;

    public float fadeTime = 0.5f;
    public float volume = 1f;

    public bool overrideWorldMusic;
    public WorldDataScriptableObject worldOverride;

    public AudioClip[] music;

    public bool overrideMIDI;

    [Header("Ball Index Override")]
    public int ballIndexOverride;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;
        gm.laneManager.currentBGMScript = this;
        StartBGM2();

        gm.ballIndexOverride = ballIndexOverride;
        gm.ballIndex = ballIndexOverride;
    }

    private void OnEnable()
    {
    }

    public void StartBGM()
    {
        // Clips come from three sources, in priority order. The current world's track list is used
        // when a world is set and no override applies; otherwise worldOverride's list is used
        // unless overrideWorldMusic is set; otherwise the local music array is used. Setting
        // overrideWorldMusic always selects the local array.
        if (!gm.customMIDI || overrideMIDI)
        {
            if (gm.currentWorld && !overrideWorldMusic && !worldOverride)
            {
                AudioClip rndClip = gm.currentWorld.TrackList[Random.Range(0, gm.currentWorld.TrackList.Length)];

                // The pick is rerolled while it matches the ambience source's clip, at most four
                // more times for five draws in all, so a match can still survive.
                for (int i = 0; rndClip == gm.audioManager.ambienceSource.clip && i < 4; i++)
                {
                    rndClip = gm.currentWorld.TrackList[Random.Range(0, gm.currentWorld.TrackList.Length)];
                }

                gm.audioManager.BGMTweenFadeIn(rndClip, volume, fadeTime);
                return;
            }
            else if (worldOverride && !overrideWorldMusic)
            {
                AudioClip rndClip = worldOverride.TrackList[Random.Range(0, worldOverride.TrackList.Length)];

                for (int i = 0; rndClip == gm.audioManager.ambienceSource.clip && i < 4; i++)
                {
                    rndClip = worldOverride.TrackList[Random.Range(0, worldOverride.TrackList.Length)];
                }

                gm.audioManager.BGMTweenFadeIn(rndClip, volume, fadeTime);
                return;
            }

            // This branch is reached when both the world branch and the world-override branch are
            // skipped.
            AudioClip clip = music[Random.Range(0, music.Length)];
            gm.audioManager.BGMTweenFadeIn(clip, volume, fadeTime);
        }
        else
        {
            // This variant replays the MIDI player's current index.
            gm.audioManager.midiScript.PlayMidi(gm.audioManager.midiScript.currentIndex);
        }
    }

    public void StartBGM2()
    {
        if (!gm.customMIDI || overrideMIDI)
        {
            // Unlike StartBGM, the clip path here stops any MIDI first, and the MIDI branch
            // advances to the next piece instead of replaying the current one.
            gm.audioManager.midiScript.StopMIDI();

            if (gm.currentWorld && !overrideWorldMusic && !worldOverride)
            {
                AudioClip rndClip = gm.currentWorld.TrackList[Random.Range(0, gm.currentWorld.TrackList.Length)];

                for (int i = 0; rndClip == gm.audioManager.ambienceSource.clip && i < 4; i++)
                {
                    rndClip = gm.currentWorld.TrackList[Random.Range(0, gm.currentWorld.TrackList.Length)];
                }

                gm.audioManager.BGMTweenFadeIn(rndClip, volume, fadeTime);
                return;
            }
            else if (worldOverride && !overrideWorldMusic)
            {
                AudioClip rndClip = worldOverride.TrackList[Random.Range(0, worldOverride.TrackList.Length)];

                for (int i = 0; rndClip == gm.audioManager.ambienceSource.clip && i < 4; i++)
                {
                    rndClip = worldOverride.TrackList[Random.Range(0, worldOverride.TrackList.Length)];
                }

                gm.audioManager.BGMTweenFadeIn(rndClip, volume, fadeTime);
                return;
            }

            AudioClip clip = music[Random.Range(0, music.Length)];
            gm.audioManager.BGMTweenFadeIn(clip, volume, fadeTime);
        }
        else
        {
            gm.audioManager.midiScript.PlayNext();
        }
    }
}

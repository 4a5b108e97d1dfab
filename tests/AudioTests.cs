/*
 * Exercises the audio manager's pooled sources and music channel through helper components. These
 * are the PlayMaker interface, background music, ambience transitions, lane trigger sounds, a
 * sound kept on a line, and collision impacts. Each test makes the emitter, plays or triggers it,
 * runs frames, and then finds the source playing that clip in the manager's pools.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AudioTests : GameTest {
    [Theory]
    [InlineData(true, 1)]
    [InlineData(false, 2)]
    public void AClipPlaysOnAPooledSourceAndARepeatRestartsItOnlyAsASingleInstance(bool single, int sources) {
        GameManager gm = Game();
        gm.audioManager.singleClipInstance = single;
        var fsmAudio = Make<AudioManager_PlaymakerInterface>("FSM Audio");
        var clip = new AudioClip();

        // A PlayMaker action may call before the interface's Start has run.
        fsmAudio.PlayPositioned(clip, Vector3.one, 0.5f, 1.2f);
        Assert.Equal(Vector3.one, Playing(gm.audioManager.positionedSources, clip).Single().transform.position);
        // Two local plays of one clip: with singleClipInstance on, one source restarts and holds
        // both plays, and with it off a second source is used. In either case playCount sums to 2.
        fsmAudio.PlayLocal(clip, 0.5f, 1.2f);
        fsmAudio.PlayLocal(clip, 0.5f, 1.2f);

        AudioSource[] playing = gm.audioManager.sources.Where(s => s.clip == clip && s.isPlaying).ToArray();
        Assert.Equal(sources, playing.Length);
        Assert.Equal(2, playing.Sum(s => s.playCount));
        Assert.All(playing, s => Assert.Equal((0.5f, 1.2f), (s.volume, s.pitch)));
    }

    [Fact]
    public void TheLanesMusicIsPickedFromTheWorldsTrackList() {
        GameManager gm = Game();
        PlayBGM bgm = Make<PlayBGM>("BGM");

        Run(1f);

        AudioSource music = gm.audioManager.ambienceSource;
        Assert.Same(bgm, gm.laneManager.currentBGMScript);
        Assert.Contains(music.clip, gm.currentWorld.TrackList);
        Assert.True(music.isPlaying);
        Assert.Equal(1f, music.volume, 3);

        gm.audioManager.BGMFadeOut(5f);
        Run(2f);
        Assert.False(music.isPlaying);
        Assert.Equal(0f, music.volume);
    }

    [Theory]
    [InlineData("FadeOut")]
    [InlineData("FadeIn")]
    [InlineData("TweenFadeIn")]
    public void AmbienceTransitionsBackToItsClipAfterAnotherFadeSilencedOrReplacedIt(string other) {
        AudioManager audio = Game().audioManager;
        var clip = new AudioClip();
        audio.AmbienceTransitionClip(clip, 5f, 1f, 1f);
        Run(2f);
        if (other == "FadeOut") audio.BGMFadeOut(5f);
        else if (other == "FadeIn") audio.BGMFadeIn(new AudioClip(), 5f, 1f);
        else audio.BGMTweenFadeIn(new AudioClip(), 1f, 1f);
        Run(2f);
        // The same clip is asked for again after another fade took the source; the asserts expect
        // it to be restored rather than skipped as already current.
        audio.AmbienceTransitionClip(clip, 5f, 1f, 1f);
        Run(2f);
        Assert.Same(clip, audio.ambienceSource.clip);
        Assert.True(audio.ambienceSource.isPlaying);
    }

    [Fact]
    public void LaneSoundsPlayWhereTheBallOrTheirEmitterIs() {
        GameManager gm = Game();
        var bush = Make<Obstacle_SFXTrigger>("Bush");
        bush.clip = new AudioClip();
        var ring = Make<RingAudioTrigger>("Ring");
        ring.clip = new AudioClip();
        ring.transform.position = new Vector3(0, 2, 5);
        var line = Make<Audio_PositionOnLine>("Lane Hum");
        line.pointStart.position = new Vector3(-5, 0, 10);
        line.pointEnd.position = new Vector3(5, 0, 10);
        // The camera at x = 3 projects onto the line from (-5, 0, 10) to (5, 0, 10) at (3, 0, 10),
        // which is where the line's source is expected.
        Camera.main.transform.position = new Vector3(3, 1, 0);
        Engine.Step(1 / 60f);

        GameObject ball = StandInBall(new Vector3(1, 0, 3));
        // The bush sound is expected at the ball's position and the ring sound at the ring's own
        // position.
        bush.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
        ring.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
        Engine.Step(1 / 60f);

        AudioSource[] pool = gm.audioManager.positionedSources;
        Assert.Equal(new Vector3(1, 0, 3), Playing(pool, bush.clip).Single().transform.position);
        Assert.Equal(new Vector3(0, 2, 5), Playing(pool, ring.clip).Single().transform.position);
        Assert.Equal(new Vector3(3, 0, 10), line.source.position);
    }

    [Fact]
    public void AnImpactIsAsLoudAsTheBallsSpeedWithinTheImpactRange() {
        GameManager gm = Game();
        var crate = Make<RigidbodyImpactSFX>("Crate");
        crate.clip = new AudioClip();
        Engine.Step(1 / 60f);
        var hit = new Vector3(0, 1, 4);

        // A relative speed of 12.5 is expected to map to volume 0.5, and the pitch only has to
        // fall between 0.9 and 1.1.
        crate.SendMessage("OnCollisionEnter", new Collision {
            rigidbody = StandInBall(hit).GetComponent<Rigidbody>(),
            relativeVelocity = new Vector3(0, 0, 12.5f),
            contacts = new[] { new ContactPoint { point = hit } }
        });

        AudioSource source = Playing(gm.audioManager.positionedSources, crate.clip).Single();
        Assert.Equal(0.5f, source.volume, 3);
        Assert.Equal(hit, source.transform.position);
        Assert.InRange(source.pitch, 0.9f, 1.1f);
    }
}

/*
 * Checks pin counting. Each throw records only the pins that fell since the last count, and the
 * rack and pin display agree on what still stands. A split is marked, and its stat saved, only in
 * league play, only for a known standing pattern and only with pin 0 down. Single pins stand only
 * while upright and in place.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CountPinsTests : GameTest {
    [Fact]
    public void EachThrowCountsOnlyThePinsThatFellSinceTheLastCount() {
        GameManager gm = Lane();
        Throw(gm, 3);
        Throw(gm, 4);
        // Three pins then four more give a summary of [3, 4], and 10 − 3 − 4 = 3 pins stay
        // standing on the rack and on the display.
        Assert.Equal(new[] { 3, 4 }, gm.frameManager.throwSummary);
        Assert.Equal(3, gm.laneManager.pinSetScript.pinPresentState.Count(standing => standing));
        Assert.Equal(3, gm.uiMenuManager.pinDisplayManager.pinsActive.Count(p => p.activeSelf));
    }

    [Theory]
    [InlineData(GameType.LeaguePlay, new[] { 6, 9 }, true)]
    [InlineData(GameType.Super10, new[] { 6, 9 }, false)]
    [InlineData(GameType.LeaguePlay, new[] { 0, 6, 9 }, false)]
    [InlineData(GameType.LeaguePlay, new[] { 1, 2 }, false)]
    public void ASplitIsMarkedOnlyInLeaguePlayForAKnownPatternWithTheHeadPinDown(GameType type, int[] standing, bool split) {
        GameManager gm = Lane();
        gm.CurrentGameType = type;
        gm.ResetLane();
        Run(2.5f);
        gm.LaunchBall();
        Run(0.2f);
        var pins = gm.laneManager.pinSetScript.pins;
        Assert.Equal(10, pins.Count(p => p));
        for (int i = 0; i < pins.Count; i++)
            if (!standing.Contains(i)) Example.LaneScene.Tip(pins[i]);
        gm.DetectPins();
        Assert.Equal(split, gm.uiFrames.frames[0].split.activeSelf);
        Assert.Equal(split ? 1 : 0, Stat(gm, "s_Split"));
        // The throw counts every pin not left standing, e.g. 10 − 2 = 8 for the 6–9 split.
        Assert.Equal(new[] { 10 - standing.Length }, gm.frameManager.throwSummary);
    }

    [Theory]
    [InlineData(0f, 0f, 0f, true)]
    [InlineData(90f, 0f, 0.1f, false)]
    [InlineData(0f, 3f, 0f, false)]
    public void APinStandsOnlyWhileUprightAboveTheLaneFloor(float tilt, float shiftX, float lift, bool stands) {
        GameManager gm = Lane();
        GameObject pin = gm.laneManager.pinSetScript.pins[0];
        pin.transform.Rotate(tilt, 0, 0);
        pin.transform.position += new Vector3(shiftX, lift, 0);
        Assert.Equal(stands, pin.GetComponent<PinDetection>().DetectPin());
    }
}

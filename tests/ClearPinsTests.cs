/*
 * Checks cleanup after a throw. Knocked pins are deactivated, standing ones go back to their start
 * positions, the ball is destroyed, and allClear is set only when all ten pins were knocked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ClearPinsTests : GameTest {
    [Fact]
    public void FallenPinsAreClearedStandingOnesResetAndTheBallRemoved() {
        GameManager gm = Lane();
        gm.LaunchBall();
        Run(0.2f);
        GameObject ball = gm.laneManager.currentBall;
        Example.LaneScene.KnockPins(gm, 4);
        var pins = gm.laneManager.pinSetScript.pins;
        // A standing pin the ball nudged.
        pins[9].transform.position += new Vector3(0.05f, 0, 0.05f);
        // Pins are detected before cleanup so the four knocked ones are known when cleanup decides
        // which to hide.
        gm.DetectPins();
        gm.CleanupPins();
        Run(2.5f);
        // A destroyed Unity object compares equal to null, so this checks that the ball was
        // destroyed.
        Assert.True(ball == null);
        Assert.All(pins.Take(4), p => Assert.False(p.activeSelf));
        Assert.All(pins.Skip(4), p => Assert.True(p.activeSelf));
        // The nudged but standing pin is put back exactly at its startPos.
        Assert.Equal(pins[9].GetComponent<PinScript>().startPos, pins[9].transform.position);
        Assert.False(gm.laneManager.allClear);
    }

    [Theory]
    [InlineData(9, false)]
    [InlineData(10, true)]
    public void TheLaneIsAllClearOnlyWhenEveryPinWasCleared(int knocked, bool allClear) {
        GameManager gm = Lane();
        Throw(gm, knocked);
        Assert.Equal(allClear, gm.laneManager.allClear);
    }
}

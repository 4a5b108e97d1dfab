/*
 * Moves the lane's ball launcher in the Aiming state with keys and a simulated controller. The
 * tests check its limits, turning, move sound, preview, ground probe, ball switching and its reset
 * pose. Launcher fixes the limits and speeds so each expected value follows from a hold time.
 */
using Example;
using InControl;
using UnityEngine;
using Xunit;

public class AimTests : GameTest {
    [Fact]
    public void AimKeysMoveAndTurnTheLauncherWithinLimitsAndSwitchBalls() {
        GameManager gm = Lane();
        BallLaunchScript launcher = Launcher(gm);
        gm.currentState = GameState.Aiming;

        Input.PressKey(KeyCode.D);
        Run(0.25f);
        // A moveSpeed of 2 for 0.25 s gives 0.5 along x.
        Assert.Equal(0.5f, launcher.transform.localPosition.x, 1);
        Assert.True(launcher.moveSource.isPlaying);
        Assert.True(launcher.previewBall.activeSelf);
        Assert.Equal(0f, launcher.grounder.position.y, 3);
        Hold(KeyCode.D, 1f);
        // Longer holds stop at the moveLimitX edges, 1 and -1, and W stops at the top of
        // moveLimitY, 0.8.
        Assert.Equal(1f, launcher.transform.localPosition.x);
        Hold(KeyCode.A, 3f);
        Assert.Equal(-1f, launcher.transform.localPosition.x);
        Hold(KeyCode.W, 1f);
        Assert.Equal(0.8f, launcher.transform.localPosition.y);
        Assert.False(launcher.moveSource.isPlaying);

        // A rotSpeed of 30 for 0.5 s gives 15 degrees.
        Hold(KeyCode.E, 0.5f);
        Assert.Equal(15f, launcher.transform.localEulerAngles.y, 0);
        // With E still held, also holding Q must leave the angle at 15, so opposite turn keys
        // cancel each other.
        Input.PressKey(KeyCode.E);
        Hold(KeyCode.Q, 0.5f);
        Input.ReleaseKey(KeyCode.E);
        Assert.Equal(15f, launcher.transform.localEulerAngles.y, 0);

        Assert.Equal(2, gm.ballLineup.Count);
        Hold(KeyCode.Tab, 0.05f);
        Assert.Equal(1, gm.ballIndex);
        Hold(KeyCode.Tab, 0.05f);
        Assert.Equal(0, gm.ballIndex);
        InputManager.ActiveDevice.SetControl(InputControlType.Action3, 1);
        Engine.Step(1 / 60f);
        Assert.Equal(1, gm.ballIndex);

        gm.currentState = GameState.ResetReady;
        Engine.Step(1 / 60f);
        Assert.Equal(new Vector3(0, 0.5f, 0), launcher.transform.localPosition);
        Assert.Equal(0f, launcher.transform.localEulerAngles.y);
    }

    [Theory]
    [InlineData(0.05f, 0f)]
    [InlineData(1f, 0.5f)]
    public void AStickPushMovesOnlyPastTheDeadZone(float push, float moved) {
        GameManager gm = Lane();
        BallLaunchScript launcher = Launcher(gm);
        gm.currentState = GameState.Aiming;
        // A 0.05 push is expected to move nothing, and a full push moves 0.5, the same as the D
        // key held for 0.25 s.
        InputManager.ActiveDevice.SetControl(InputControlType.LeftStickRight, push);
        Run(0.25f);
        Assert.Equal(moved, launcher.transform.localPosition.x, 1);
    }

    static BallLaunchScript Launcher(GameManager gm) {
        BallLaunchScript launcher = gm.ballLauncher;
        launcher.moveLimitX = new Vector2(-1, 1);
        launcher.moveLimitY = new Vector2(0.2f, 0.8f);
        launcher.moveSpeed = 2;
        launcher.rotSpeed = 30;
        launcher.groundLayerMask = 1 << LaneScene.FloorLayer;
        return launcher;
    }
}

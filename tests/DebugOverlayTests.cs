/*
 * Checks the debug overlay. The test gives it text fields for x, y, z and yaw, then sets the
 * launcher's position, yaw and power and moves to the next ball. After one frame the overlay shows
 * each value with two decimals, plus the next ball's name and ability.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class DebugOverlayTests : GameTest {
    [Fact]
    public void TheOverlayShowsLauncherPositionYawPowerAndNextBall() {
        GameManager gm = Lane();
        DebugCanvasManager overlay = Make<DebugCanvasManager>("Debug Canvas");
        overlay.debugPositions = new[] { Make<TextMeshProUGUI>("X"), Make<TextMeshProUGUI>("Y"), Make<TextMeshProUGUI>("Z") };
        overlay.debugRotations = new[] { Make<TextMeshProUGUI>("Yaw") };
        BallLaunchScript launcher = gm.ballLauncher;
        // The first frame runs with no launcher and the next with it restored. The base class
        // fails any test that logged an error, so the overlay must get through a frame without a
        // launcher.
        gm.ballLauncher = null;
        Engine.Step(1 / 60f);
        gm.ballLauncher = launcher;
        Engine.Step(1 / 60f);
        gm.currentState = GameState.Positioning;
        // Moving to the next ball while positioning selects the one the overlay then names
        // "Heavy", with the ability "Explode".
        gm.BallNext();
        gm.ballLauncher.transform.position = new Vector3(1.25f, 0.5f, -2f);
        gm.ballLauncher.transform.localEulerAngles = new Vector3(0, 15, 0);
        gm.powerMeter.fillPercentPower = 0.75f;
        Engine.Step(1 / 60f);
        // Values are shown to two decimals, so 0.5 becomes "0.50" and -2 becomes "-2.00".
        Assert.Equal(new[] { "1.25", "0.50", "-2.00" }, System.Array.ConvertAll(overlay.debugPositions, t => t.text));
        Assert.Equal("15.00", overlay.debugRotations[0].text);
        Assert.Equal("0.75", overlay.throwPower.text);
        Assert.Equal("Heavy", overlay.currentBall.text);
        Assert.Equal("Explode", overlay.ability.text);
    }
}

/*
 * The power meter is tested from power bar to thrown ball. Meter gives it lock textures, gives the
 * default ball a Linear() power curve, makes one message object per grade and sets the stat names.
 * Holding left arrow for 0.2 s must fill power to about 0.7, and stopping the rising spin slider
 * near 0.36 must grade Perfect. The theory sets the stop point and spinMeterFillAbs directly and
 * checks what the grade decides: the share of moveAmountMax kept, the aim variance multiplier, a
 * speed bonus, the message shown and the stat counted.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class PowerMeterTests : GameTest {
    static readonly string[] Grades = { "Perfect", "Amazing!", "Nice", "OK", "Miss" };

    // The scene data the meter and the grade messages read: lock textures, the ball's power curve,
    // the grade message objects and the throw stats.
    static UI_PowerMeter Meter(GameManager gm) {
        UI_PowerMeter pm = gm.powerMeter;
        pm.topTex = new Texture[3];
        pm.botTex = new Texture[3];
        SceneKit.Set(gm.defaultBall, "powerCurve", Linear());
        gm.laneMessageManager.textMessages = Grades.Select(g => new GameObject(g)).ToArray();
        gm.unlockManager.statList = new[] { "s_BallsThrown", "s_ThrowPerfect", "s_ThrowAmazing", "s_ThrowNice", "s_ThrowOk", "s_ThrowMiss" };
        return pm;
    }

    [Fact]
    public void PowerIsPushedUpAndAStopInTheTopBandOnTheWayUpIsPerfect() {
        GameManager gm = Lane();
        UI_PowerMeter pm = Meter(gm);

        pm.SetPower();
        Hold(KeyCode.LeftArrow, 0.2f);
        Assert.InRange(pm.fillPercentPower, 0.65f, 0.75f);
        Assert.Equal(pm.fillPercentPower, pm.powerBar.fillAmount);
        pm.FinishPower();

        pm.StartSpinSlider();
        // Stepping stops once spin fill reaches 0.36, or after 600 steps, which is 10 s.
        for (int i = 0; i < 600 && pm.fillAmountSpin < 0.36f; i++) Engine.Step(1 / 60f);
        gm.LaunchBall();
        pm.SetSpinReserve();
        Run(0.1f);

        BowlingBall ball = gm.laneManager.currentBall.GetComponent<BowlingBall>();
        Assert.Equal(ball.moveAmountMax, ball.moveAmount);
        Assert.Equal(0f, gm.ballLauncher.aimVarianceMult);
        Assert.True(gm.laneMessageManager.textMessages[0].activeSelf);
        // One throw and one perfect must be counted, and no retract event may be sent.
        Assert.Equal((1, 1), (Stat(gm, "s_BallsThrown"), Stat(gm, "s_ThrowPerfect")));
        Assert.DoesNotContain("InputRetract", gm.turnFlowFSM.SentEvents);
    }

    [Theory]
    [InlineData(0.38f, 0.5f, "Perfect", 1f, 0f, 1f, "s_ThrowPerfect")]
    [InlineData(0.38f, 1.5f, "Amazing!", 1f, 0f, 1.25f, "s_ThrowAmazing")]
    [InlineData(0.45f, 0.5f, "Nice", 0.75f, 0.25f, 1f, "s_ThrowNice")]
    [InlineData(0.5f, 0.5f, "OK", 0.25f, 0.5f, 1f, "s_ThrowOk")]
    [InlineData(0.1f, 0.5f, "Miss", 0.15f, 1f, 1f, "s_ThrowMiss")]
    public void TheStopPointGradesTheThrow(float fill, float sweep, string grade, float reserveShare, float aimMult, float bonus, string stat) {
        GameManager gm = Lane();
        UI_PowerMeter pm = Meter(gm);
        pm.fillPercentPower = 0.5f;
        pm.fillAmountSpin = fill;
        SceneKit.Set(pm, "spinMeterFillAbs", sweep);

        gm.LaunchBall();
        pm.SetSpinReserve();
        Engine.Step(1 / 60f);

        BowlingBall ball = gm.laneManager.currentBall.GetComponent<BowlingBall>();
        Assert.Equal(ball.moveAmountMax * reserveShare, ball.moveAmount, 3);
        Assert.Equal(aimMult, gm.ballLauncher.aimVarianceMult);
        Assert.Equal(new[] { grade }, gm.laneMessageManager.textMessages.Where(m => m.activeSelf).Select(m => m.name));
        // The expected speed is sqrt(328) × 0.5, about 9.06, and for Amazing! it is × 1.25, about
        // 11.32.
        Assert.Equal(Mathf.Sqrt(328) * 0.5f * bonus, ball.GetComponent<Rigidbody>().velocity.magnitude, 3);
        Assert.Equal(1, Stat(gm, stat));
    }
}

/*
 * LaunchBall is checked to fire the lineup ball at ballIndex along the launcher's yaw. Its speed
 * must equal the power fraction times the length of the ball's ThrowPower. The launch must record
 * one use in ballDictionary and set ballIndex back to 0. Low power must still send the ball at a
 * floor speed of 5.
 */
using UnityEngine;
using Xunit;

public class LaunchBallTests : GameTest {
    // |ThrowPower| of a ball asset left at its defaults, (0, 2, 18).
    static readonly float FullForce = Mathf.Sqrt(2 * 2 + 18 * 18);

    [Fact]
    public void TheSelectedLineupBallLeavesAlongTheAimWithPowerScaledForceAndOneUseIsCounted() {
        GameManager gm = Lane();
        gm.ballLauncher.transform.localEulerAngles = new Vector3(0, 30, 0);
        gm.powerMeter.fillPercentPower = 0.5f;
        gm.BallNext();
        BowlingBallScriptableObject heavy = gm.ballLineup[1];

        gm.LaunchBall();
        Engine.Step(1 / 60f);

        GameObject ball = gm.laneManager.currentBall;
        Assert.Same(heavy, ball.GetComponent<BowlingBall>().ballData);
        // With 30 degrees of yaw and half power, the ball goes about 9.06 along the rotated
        // forward axis.
        Vector3 expected = Quaternion.Euler(0, 30, 0) * Vector3.forward * (FullForce * 0.5f);
        AssertNear(expected, ball.GetComponent<Rigidbody>().velocity);
        Assert.Equal(1, gm.ballDictionary[heavy]);
        // BallNext had moved the index to 1, and the launch resets it to 0.
        Assert.Equal(0, gm.ballIndex);
    }

    [Fact]
    public void ALowPowerLaunchStillGoesAtMinForce() {
        GameManager gm = Lane();
        gm.powerMeter.fillPercentPower = 0.1f;
        gm.LaunchBall();
        Engine.Step(1 / 60f);
        // 0.1 × 18.11 is about 1.81, which is below the floor, so forward speed is clamped to 5.
        Assert.Equal(5f, gm.laneManager.currentBall.GetComponent<Rigidbody>().velocity.z, 3);
    }
}

using UnityEngine;
using Xunit;

public class SpecialLanesTests : GameTest {
    [Fact]
    public void OnAMagnetLaneGravityPointsIntoTheSurfaceAndReturnsDownAfterLeavingIt() {
        GameManager gm = Lane();
        // The ball prefab's shadow casts from the ball along its down axis.
        ShadowScript prefabShadow = gm.ballLauncher.ball.GetComponent<BowlingBall>().shadowScript;
        prefabShadow.ballShadow = true;
        prefabShadow.rayOrigin = gm.ballLauncher.ball.transform;
        var magnet = new GameObject("Magnet Lane") { layer = Example.LaneScene.FloorLayer, tag = "LaneMagnet" };
        magnet.AddComponent<BoxCollider>().size = new Vector3(2, 0.2f, 2);
        magnet.AddComponent<Lane_Magnet>().magnetStrength = 20;
        magnet.transform.position = new Vector3(0, 0.2f, 0);
        magnet.transform.rotation = Quaternion.Euler(0, 0, 20);

        BowlingBall ball = Thrown(gm);
        Run(0.7f);
        float mass = ball.GetComponent<Rigidbody>().mass;
        AssertNear(-magnet.transform.up, gm.currentBallGravityVec);
        AssertNear(-magnet.transform.up * 20 * mass, ball.gravityForce.force);
        AssertNear(magnet.transform.up, ball.ballGravityRot.up);
        Assert.True(ball.magnetSFX.isPlaying);

        magnet.SetActive(false);
        Run(0.1f);
        AssertNear(Vector3.down, gm.currentBallGravityVec);
        AssertNear(Vector3.down * 20 * mass, ball.gravityForce.force);
        Assert.False(ball.magnetSFX.isPlaying);
    }

    [Fact]
    public void AGravitySwitchTurnsGravityToItsUpAxis() {
        GameManager gm = Lane();
        BowlingBall ball = Thrown(gm);
        Assert.True(ball.gravityForce.force.y < 0);
        var gravitySwitch = Make<GravitySwitch>("Gravity Switch");
        gravitySwitch.transform.rotation = Quaternion.Euler(0, 0, 90);
        Engine.Step(1 / 60f);

        gravitySwitch.SendMessage("OnTriggerEnter", ball.GetComponent<SphereCollider>());
        Run(0.6f);
        Vector3 up = gravitySwitch.transform.up;
        AssertNear(up, gm.currentBallGravityVec);
        AssertNear(up * 9.81f * ball.GetComponent<Rigidbody>().mass, ball.gravityForce.force);
        AssertNear(-up, ball.ballGravityRot.up);
    }

    [Fact]
    public void WaterFloatsTheBallAlongItsCurrentAndTurnsOnUnderwaterEffectsUntilItLeaves() {
        GameManager gm = Lane();
        BowlingBall ball = Thrown(gm);
        Rigidbody rb = ball.GetComponent<Rigidbody>();
        rb.velocity = Vector3.zero;
        var water = Make<WaterVolume>("Water");
        water.transform.position = new Vector3(0, 1, 0);
        water.flowStrength = 4;
        Engine.Step(1 / 60f);

        water.SendMessage("OnTriggerEnter", ball.GetComponent<SphereCollider>());
        Run(0.3f);
        Assert.Equal(1f, ball.waterLevel);
        Assert.True(rb.velocity.z > 0);
        Assert.True(Vector3.Dot(rb.velocity, ball.gravityForce.force) < 0);
        Assert.True(gm.camUnderwater);
        Assert.True(gm.renderTexImage.GetComponent<RenderTexWobble>().startWobble);
        Assert.True(gm.audioManager.underwaterLoop.isPlaying);

        water.SendMessage("OnTriggerExit", ball.GetComponent<SphereCollider>());
        Run(0.5f);
        Assert.False(gm.camUnderwater);
        Assert.False(gm.renderTexImage.GetComponent<RenderTexWobble>().startWobble);
        Assert.False(gm.audioManager.underwaterLoop.isPlaying);
    }

    [Fact]
    public void WaterLiftsTheBallMoreTheDeeperItSinks() {
        GameManager gm = Lane();
        BowlingBall ball = Thrown(gm);
        Rigidbody rb = ball.GetComponent<Rigidbody>();
        var water = Make<WaterVolume>("Water");
        water.transform.position = new Vector3(0, 1, 0);
        Engine.Step(1 / 60f);
        water.SendMessage("OnTriggerEnter", ball.GetComponent<SphereCollider>());
        float Lift(float y) {
            ball.transform.position = new Vector3(0, y, 0);
            rb.velocity = Vector3.zero;
            Run(0.1f);
            return rb.velocity.y;
        }
        float deep = Lift(0.2f), shallow = Lift(0.8f), above = Lift(1.5f);
        Assert.True(deep > shallow && shallow > above && above > 0, $"{deep} {shallow} {above}");
    }
}

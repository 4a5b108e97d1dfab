/*
 * Checks the fall-out path. The ball entering the fall-out trigger sends "FallOut", and a pin does
 * not. When the fall-out camera turns on it looks at the ball, and resetting the ball sends
 * "FallOut_Reset" and makes its body kinematic. A separate theory checks that HeightCheckDestroy
 * removes an object only below its minimum height.
 */
using UnityEngine;
using Xunit;

public class FallOutTests : GameTest {
    [Fact]
    public void ABallInTheFallOutTriggerSendsFallOutAndItsResetSendsFallOutReset() {
        GameManager gm = Lane();
        var pit = new GameObject("Fall Out Area");
        FallOutTrigger trigger = Make<FallOutTrigger>("Trigger", pit.transform);
        var camHolder = new GameObject("Fall Out Cam");
        camHolder.SetActive(false);
        FallOutCam cam = Make<FallOutCam>("Cam", camHolder.transform);
        GameObject ball = Thrown(gm).gameObject;
        // Creating the trigger under "Fall Out Area" leaves the game manager holding that parent
        // object as its fall-out trigger.
        Assert.Same(pit, gm.fallOutTrigger);

        // A pin's collider in the pit sends no event, so only the ball counts.
        trigger.SendMessage("OnTriggerEnter", gm.laneManager.pinSetScript.pins[0].GetComponent<Collider>());
        Assert.DoesNotContain("FallOut", gm.turnFlowFSM.SentEvents);
        trigger.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
        Assert.Equal("FallOut", LastEvent(gm));

        // The fall-out state turns its camera on, then resets the ball.
        camHolder.SetActive(true);
        // Once its holder is active, the camera looks at the thrown ball.
        Assert.Same(ball.transform, cam.vCam.m_LookAt);
        ball.GetComponent<BowlingBall>().ResetBall();
        Assert.Equal("FallOut_Reset", LastEvent(gm));
        // Resetting the ball sends "FallOut_Reset" and leaves its body kinematic.
        Assert.True(ball.GetComponent<Rigidbody>().isKinematic);
    }

    [Theory]
    [InlineData(-101f, true)]
    [InlineData(-99f, false)]
    public void AnObjectIsDestroyedOnlyBelowTheMinimumHeight(float y, bool destroyed) {
        HeightCheckDestroy obj = Make<HeightCheckDestroy>("Falling");
        obj.transform.position = new Vector3(0, y, 0);
        Run(0.1f);
        Assert.Equal(destroyed, obj == null);
    }
}

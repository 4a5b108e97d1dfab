using UnityEngine;
using Xunit;

public class SteerBallTests : GameTest {
    static Pickup_RefreshMove Pickup(int collectTimes) {
        var pickup = Make<Pickup_RefreshMove>("Refresh Pickup");
        pickup.collectTimes = collectTimes;
        Engine.Step(1 / 60f);
        return pickup;
    }

    [Fact]
    public void HoldingRightPushesTheBallSidewaysAndDrainsTheReserveAndAPickupRefillsIt() {
        GameManager gm = Lane();
        var bar = Make<UI_MoveAmountBar>("Move Bar", gm.uiMenuManager.transform);
        BowlingBall ball = Thrown(gm);
        Rigidbody rb = ball.GetComponent<Rigidbody>();

        Hold(KeyCode.RightArrow, 0.5f);
        Assert.True(rb.velocity.x > 0);
        Assert.InRange(ball.moveAmount, 80f, 95f);
        Assert.Equal(ball.moveAmount * 0.5f, bar.bar.rectTransform.sizeDelta.x);

        Pickup_RefreshMove pickup = Pickup(-1);
        pickup.SendMessage("OnTriggerEnter", ball.GetComponent<SphereCollider>());
        Engine.Step(1 / 60f);
        Assert.Equal(ball.moveAmountMax, ball.moveAmount);
        Assert.Equal(50f, bar.bar.rectTransform.sizeDelta.x);
        Assert.Contains("_InputAdvance", pickup.rotateFSM.SentEvents);
    }

    [Fact]
    public void OnceTheReserveIsSpentSteeringNoLongerPushes() {
        GameManager gm = Lane();
        BowlingBall ball = Thrown(gm);
        ball.moveAmount = 2;
        Input.PressKey(KeyCode.RightArrow);
        Run(0.3f);
        float vx = ball.GetComponent<Rigidbody>().velocity.x;
        Run(0.3f);
        Assert.Equal(0f, ball.moveAmount);
        Assert.True(vx > 0);
        Assert.Equal(vx, ball.GetComponent<Rigidbody>().velocity.x);
    }

    [Theory]
    [InlineData(-1, true, true)]
    [InlineData(2, true, true)]
    [InlineData(1, true, false)]
    [InlineData(0, false, false)]
    public void ALimitedPickupRefillsUntilItsUsesRunOut(int collectTimes, bool refills, bool stays) {
        GameManager gm = Lane();
        BowlingBall ball = Thrown(gm);
        ball.moveAmount = 10;
        Pickup_RefreshMove pickup = Pickup(collectTimes);
        pickup.SendMessage("OnTriggerEnter", ball.GetComponent<SphereCollider>());
        Assert.Equal(refills ? ball.moveAmountMax : 10f, ball.moveAmount);
        Assert.Equal(stays, pickup.gameObject.activeSelf);
    }
}

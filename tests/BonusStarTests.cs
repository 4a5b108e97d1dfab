/*
 * Checks the bonus star. A ball entering its trigger saves the star under "<lane name>_star",
 * empties the timer text, shows the pin message and disables the star's collider. About a second
 * later an explosion fires and moves the pins, and no time-out event follows. A second test shows
 * a star saved earlier starts collected, with its collected material.
 */
using UnityEngine;
using Xunit;

public class BonusStarTests : GameTest {
    [Fact]
    public void TheBallCollectsTheStarSavesItStopsTheTimerAndBlowsUpThePins() {
        GameManager gm = Lane();
        UI_ButtonMove message = Make<UI_ButtonMove>("Pin PIP", gm.laneMessageManager.transform);
        // The message becomes the manager's only no-ex message and starts hidden, so its
        // activation can be credited to the star.
        gm.laneMessageManager.messagesNoEx = new[] { message };
        message.gameObject.SetActive(false);
        BonusStar star = Make<BonusStar>();
        star.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        BowlingBall ball = Thrown(gm);
        // Starting the timer at 2 shows "2", so the empty text after collection proves the star
        // stopped it.
        gm.timerManager.StartTimer(2);
        Assert.Equal("2", gm.timerManager.text.Text);

        star.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
        Assert.True(ES3.Load<bool>(gm.currentLane.name + "_star", gm.saveName, false));
        Assert.Equal("", gm.timerManager.text.Text);
        Assert.True(message.gameObject.activeSelf);
        Assert.False(star.GetComponent<Collider>().enabled);
        // At 1.1 s the first pooled explosion is active and at least one pin has velocity. After
        // 2.5 s more the message is hidden again and "Time_Out" was never sent.
        Run(1.1f);
        Assert.True(gm.poolExplosion.objectPool[0].activeSelf);
        Assert.Contains(gm.laneManager.pinSetScript.pins, p => p.GetComponent<Rigidbody>().velocity != Vector3.zero);
        Run(2.5f);
        Assert.False(message.gameObject.activeSelf);
        Assert.DoesNotContain("Time_Out", gm.turnFlowFSM.SentEvents);
    }

    [Fact]
    public void AStarSavedOnAnEarlierRunStartsAsCollected() {
        GameManager gm = Game();
        // The star is saved before the star object exists, so its first frame must read the save
        // to start collected.
        gm.unlockManager.SaveStar();
        BonusStar star = Make<BonusStar>();
        star.gameObject.AddComponent<SphereCollider>();
        Engine.Step(1 / 60f);
        Assert.True(star.collected);
        Assert.Same(star.collectedMat, star.rend.sharedMaterial);
    }
}

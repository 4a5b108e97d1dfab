using UnityEngine;
using Xunit;

public class TimerTests : GameTest {
    [Fact]
    public void TheLaneTimeLimitCountsDownTheLastTenSecondsThenSendsTimeOut() {
        GameManager gm = Game();
        gm.currentLane.timeLimit = 12;
        int ended = 0;
        gm.timerManager.timerEnd.AddListener(() => ended++);

        gm.timerManager.StartTimer();
        Run(1.5f);
        Assert.Equal("", gm.timerManager.text.Text);
        Run(1f);
        Assert.Equal("10", gm.timerManager.text.Text);
        Run(10f);
        Assert.Equal("0", gm.timerManager.text.Text);
        Assert.DoesNotContain("Time_Out", gm.turnFlowFSM.SentEvents);
        Run(1f);
        Assert.Equal("Time_Out", LastEvent(gm));
        Assert.Equal(1, ended);
    }
}

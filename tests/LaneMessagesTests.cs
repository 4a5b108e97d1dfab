/*
 * Lane messages are tested through three entry points. DisplayLaneMessage shows the named
 * UI_ButtonMove, sliding it to its active position at full alpha and playing its first clip, while
 * the other messages stay hidden. An empty name plays the shown message's second clip at once and
 * deactivates the message after its slide-out. An override taken from messagesNoEx is also hidden
 * by an empty override, even when an empty ordinary message came in between. DisplayTextMessage
 * activates only the text object whose name matches.
 */
using UnityEngine;
using Xunit;
using static Example.SceneKit;

public class LaneMessagesTests : GameTest {
    [Fact]
    public void ALaneMessageSlidesInWithItsSoundAndAnEmptyNameHidesItWithItsClosingSound() {
        GameManager gm = Game();
        UI_ButtonMove strike = Make<UI_ButtonMove>("Strike", gm.laneMessageManager.transform);
        UI_ButtonMove spare = Make<UI_ButtonMove>("Spare", gm.laneMessageManager.transform);
        // Only strike is given an active position, so it must come to rest at (0, 100, 0).
        Set(strike, "activePos", new Vector3(0, 100, 0));
        gm.laneMessageManager.messages = new[] { strike, spare };

        gm.DisplayLaneMessage("Strike");
        Run(0.6f);
        Assert.True(strike.gameObject.activeSelf);
        Assert.Equal(new Vector3(0, 100, 0), strike.transform.localPosition);
        Assert.Equal(1f, strike.GetComponent<CanvasGroup>().alpha);
        Assert.True(Played(gm.audioManager.sources, strike.clip));
        Assert.False(spare.gameObject.activeSelf);

        gm.DisplayLaneMessage("");
        // The closing clip plays right away, and the object is turned off only 0.6 s later.
        Assert.True(Played(gm.audioManager.sources, strike.clip2));
        Run(0.6f);
        Assert.False(strike.gameObject.activeSelf);
    }

    [Fact]
    public void AnOverrideMessageSlidesOutAfterAnEmptyNameClearedTheLastMessage() {
        GameManager gm = Game();
        UI_ButtonMove pip = Make<UI_ButtonMove>("Pin PIP", gm.laneMessageManager.transform);
        // The messages list is empty, so "Pin PIP" can only be found in messagesNoEx.
        gm.laneMessageManager.messages = new UI_ButtonMove[0];
        gm.laneMessageManager.messagesNoEx = new[] { pip };

        gm.laneMessageManager.DisplayLaneMessageOverride("Pin PIP");
        // The ordinary empty message comes between showing the override and clearing it, and the
        // override must still slide out.
        gm.DisplayLaneMessage("");
        gm.laneMessageManager.DisplayLaneMessageOverride("");
        Run(0.6f);
        Assert.False(pip.gameObject.activeSelf);
    }

    [Fact]
    public void DisplayTextMessageShowsOnlyTheNamedTextMessage() {
        GameManager gm = Game();
        GameObject gutter = Make<RectTransform>("Gutter", gm.laneMessageManager.transform).gameObject;
        GameObject split = Make<RectTransform>("Split", gm.laneMessageManager.transform).gameObject;
        gm.laneMessageManager.textMessages = new[] { gutter, split };

        gm.DisplayTextMessage("Split");
        Assert.True(split.activeSelf);
        Assert.False(gutter.activeSelf);
    }
}

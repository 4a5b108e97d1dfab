/*
 * Checks the cheat-code wheel. Letters are typed by turning the wheel with next and previous, then
 * entering each one. EnterCheat compares the typed word with the cheat list. A match shows the
 * unlocked text and plays the correct clip, and a miss or an entry that is too long plays the
 * wrong clip. Re-enabling the wheel clears its text.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class CheatWheelTests : GameTest {
    GameManager gm;
    TextWheelManager wheel;

    // The cheat menu's wheel object, registered with the UnlockManager by its own OnEnable.
    void Build() {
        gm = LaneScene.Build();
        // The cheat is stored as "bad" while the wheel types capitals. The accepted "BAD" shows
        // the match does not depend on case.
        gm.unlockManager.cheatList = new[] { "bad" };
        // Each next or previous turns the wheel 10° about y.
        gm.unlockManager.wheelIncrement = new Vector3(0, 10, 0);
        Engine.Step(1 / 60f);
        gm.unlockManager.cheatUnlockedText.SetActive(false);
        wheel = Make<TextWheelManager>(null, "Cheat Wheel");
        Run(0.1f);
    }

    // Turns the wheel the short way to each letter, as the player would, and enters it.
    void Type(string word) {
        int index = 0;
        foreach (char c in word) {
            // d is the forward distance from the current letter, and the wheel takes whichever way
            // is shorter. Typing "BAD" from A gives: B, d = 1, one next; A, d = 25, one previous;
            // D, d = 3, three next.
            int d = (c - 'A' - index + 26) % 26;
            for (int i = 0; i < (d <= 13 ? d : 26 - d); i++) {
                if (d <= 13) gm.unlockManager.TextNext(); else gm.unlockManager.TextPrevious();
            }
            index = c - 'A';
            gm.unlockManager.TextEnterCharacter();
        }
        Run(0.5f);
    }

    bool PlayingNow(AudioClip clip) => Playing(gm.audioManager.sources, clip).Any();

    [Fact]
    public void TheTypedCodeIsAcceptedAndTheWheelTurnsAndResets() {
        Build();
        Type("BAD");
        gm.unlockManager.EnterCheat();
        Assert.Equal("BAD", wheel.cheatText3D.Text);
        // The 30 is three 10° steps, for D standing three letters past A.
        Assert.Equal(6.923f + 30, wheel.textWheel.transform.localEulerAngles.y, 2);
        Assert.True(gm.unlockManager.cheatUnlockedText.activeSelf);
        Assert.True(PlayingNow(gm.unlockManager.cheatCorrect));

        wheel.gameObject.SetActive(false);
        wheel.gameObject.SetActive(true);
        Assert.Equal("", wheel.cheatText3D.Text);
    }

    [Theory]
    [InlineData("YZAB", "YZAB")]
    [InlineData("ABCDEFGHIJBAD", "ABCDEFGHIJ")]
    public void AWrongOrTooLongEntryIsRefused(string typed, string shown) {
        Build();
        Type(typed);
        gm.unlockManager.EnterCheat();
        Assert.Equal(shown, wheel.cheatText3D.Text);
        Assert.False(gm.unlockManager.cheatUnlockedText.activeSelf);
        Assert.True(PlayingNow(gm.unlockManager.cheatWrong));
        Assert.False(PlayingNow(gm.unlockManager.cheatCorrect));
    }
}

/*
 * Checks the ball-skin menu, with Red saved as unlocked and Blue left locked. It covers stepping
 * with next and previous, picking a skin by index, and restoring the saved choice when the menu is
 * enabled again. A preview launcher built from the lane's ball stands in for the menu's thrown
 * ball, so a skin change can be seen as one more throw.
 */
using UnityEngine;
using Xunit;

public class BallSkinsTests : GameTest {
    /// <summary>The skin menu's preview launcher, throwing the lane's ball prefab.</summary>
    static PreviewLauncher Preview(GameManager gm) {
        // The preview uses the lane launcher's ball prefab and default ball data. One frame step
        // then lets it start before the test counts its targets.
        PreviewLauncher preview = Make<PreviewLauncher>(p => {
            p.ball = gm.ballLauncher.ball;
            p.ballData = gm.defaultBall;
        }, "Preview Launcher");
        Engine.Step(1 / 60f);
        return preview;
    }

    /// <summary>Red is unlocked (saved as the unlock reveal saves it), Blue is not; the skin menu opens.</summary>
    static BallSelect SkinMenu(GameManager gm, SkinScriptableObject red, SkinScriptableObject blue) {
        BallSelect select = gm.BallSkinManager;
        select.allSkins.AddRange(new[] { red, blue });
        // Only Red goes into the unlocked list. Blue stays in allSkins, so the menu knows it but
        // must not offer it.
        select.skins.Add(red);
        select.SaveSkins();
        // Turning the menu object off and on makes it run its enable step again, which reads the
        // skins just saved.
        select.gameObject.SetActive(false);
        select.gameObject.SetActive(true);
        return select;
    }

    [Fact]
    public void NextAndPreviousStepThroughUnlockedSkinsAndTheChoiceIsRestored() {
        GameManager gm = Game();
        SkinScriptableObject red = Skin("Red"), blue = Skin("Blue");
        BallSelect select = SkinMenu(gm, red, blue);
        PreviewLauncher preview = Preview(gm);
        int throws = preview.targetGroup.m_Targets.Length;

        select.NextSkin();
        Assert.Same(red, gm.defaultSkin);
        Assert.Equal("Red", select.skinName.text);
        Assert.Equal(throws + 1, preview.targetGroup.m_Targets.Length);
        // A second next from Red skips the locked Blue and lands on the skin named "Default 1".
        select.NextSkin();
        Assert.Equal("Default 1", gm.defaultSkin.name);
        select.PrevSkin();
        Assert.Same(red, gm.defaultSkin);

        // Clearing the selection in memory and re-enabling the menu shows the choice comes back
        // from the save, keyed "selectedSkinName".
        gm.defaultSkin = null;
        select.gameObject.SetActive(false);
        select.gameObject.SetActive(true);
        Assert.Same(red, gm.defaultSkin);
        Assert.Equal("Red", ES3.Load("selectedSkinName", gm.saveName, ""));
    }

    [Theory]
    [InlineData(1, "Red")]
    [InlineData(2, "Default 1")]
    [InlineData(-1, "Default 1")]
    public void SetSkinTakesOnlyAnUnlockedIndex(int index, string selected) {
        GameManager gm = Game();
        BallSelect select = SkinMenu(gm, Skin("Red"), Skin("Blue"));
        Preview(gm);

        select.SetSkin(index);

        Assert.Equal(selected, gm.defaultSkin.name);
        Assert.Equal(selected, ES3.Load("selectedSkinName", gm.saveName, ""));
    }

    [Fact]
    public void APreviewLauncherWithNoLaunchPointThrowsFromItselfWhenFirstEnabled() {
        GameManager gm = Game();
        PreviewLauncher preview = Make<PreviewLauncher>(p => {
            p.ball = gm.ballLauncher.ball;
            p.ballData = gm.defaultBall;
            // With no launch point, the first throw starts at the launcher's own position, so the
            // first target sits at (0, 1, 2).
            p.launchPos = null;
            p.transform.position = new Vector3(0, 1, 2);
        }, "Preview Launcher");
        Assert.Equal(new Vector3(0, 1, 2), preview.targetGroup.m_Targets[0].target.position);
    }
}

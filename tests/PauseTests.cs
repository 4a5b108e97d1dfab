/*
 * Pausing is tested on a lane made by PausableLane, which adds a submenu linked to the UI's menu
 * script on the pause menu's first page and then sets the state. With the ball thrown, Escape must
 * stop time, show the pause menu, hide the HUD and halve the ambience volume. Unpause must restore
 * all of that some time between 0.5 s and 1.2 s later. A theory checks that Escape pauses in
 * PreGame but does nothing while Aiming.
 */
using UnityEngine;
using Xunit;

public class PauseTests : GameTest {
    // The pause menu's first page is a submenu reporting to the UI's menu script, as in the scene.
    static GameManager PausableLane(GameState state) {
        GameManager gm = Lane();
        GameObject page = gm.pauseMenuManager.menuList[0];
        UI_Submenu submenu = page.AddComponent<UI_Submenu>();
        // With an empty button list, the submenu has no buttons to animate.
        submenu.ButtonList = new UI_ButtonMove[0];
        submenu.menuScript = Menu(gm);
        gm.pauseMenuManager.mainPauseMenu = submenu;
        gm.currentState = state;
        return gm;
    }

    [Fact]
    public void ThePauseKeyStopsTimeAndOpensTheMenuAndUnpauseResumes() {
        GameManager gm = PausableLane(GameState.BallThrown);
        gm.audioManager.ambienceSource.volume = 0.6f;
        CanvasGroup hud = gm.uiMenuManager.uiGame.GetComponent<CanvasGroup>();

        Hold(KeyCode.Escape);
        Run(0.6f);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(gm.uiMenuManager.pauseMenu.activeSelf);
        Assert.Equal(0f, hud.alpha);
        // The ambience volume of 0.6 is halved to 0.3 while paused.
        Assert.Equal(0.3f, gm.audioManager.ambienceSource.volume, 3);

        gm.pauseMenuManager.Unpause();
        Run(0.5f);
        // Time is still stopped 0.5 s after Unpause and is running again by 1.2 s.
        Assert.Equal(0f, Time.timeScale);
        Run(0.7f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(gm.uiMenuManager.pauseMenu.activeSelf);
        Assert.Equal(1f, hud.alpha);
        Assert.Equal(0.6f, gm.audioManager.ambienceSource.volume, 3);
    }

    [Theory]
    [InlineData(GameState.PreGame, true)]
    [InlineData(GameState.Aiming, false)]
    public void PauseTogglesOnlyBeforeTheGameOrWhileTheBallRolls(GameState state, bool pauses) {
        GameManager gm = PausableLane(state);
        Hold(KeyCode.Escape);
        Assert.Equal(pauses, gm.paused);
        Assert.Equal(pauses ? 0f : 1f, Time.timeScale);
        Assert.Equal(pauses, gm.uiMenuManager.pauseMenu.activeSelf);
    }
}

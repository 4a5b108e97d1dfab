/*
 * Loading a lane must send PreGame and show the preview UI with the lane's name. The preview rig
 * must then cycle its virtual cameras, keeping each one for waitTime unless a PreviewCamSettings
 * gives its own cameraTime, and darkening the black fade on each switch. Return must send
 * BallReady, set up ten pins, switch to the game UI, disable the rig and set every camera priority
 * to 0, and the preview UI must hide a second later. A theory checks which UI groups the Menu,
 * Nursery and Intro states show.
 */
using Cinemachine;
using Example;
using UnityEngine;
using Xunit;
using static Example.SceneKit;

public class LanePreviewTests : GameTest {
    [Fact]
    public void LaneStartsInPreGameCyclesPreviewCamsAndAKeyResetsTheLane() {
        GameManager gm = Game();
        UI_Manager ui = gm.uiMenuManager;
        MenuScript menu = Menu(gm);
        UI_StagePreview preview = ui.uiPreview.GetComponent<UI_StagePreview>();
        menu.stagePreview = preview;
        gm.currentState = GameState.Menu;
        ui.CheckGameState();
        Assert.False(ui.uiPreview.activeSelf);
        // The preview's laneNumber text is expected to show this laneDesignation.
        Set(gm.currentLane, "laneDesignation", "Stage 9-9");

        LanePreviewCam rig = null;
        Engine.Scenes[LaneScene.SceneName] = () => {
            LaneScene.BuildLane();
            // Cameras get a 1 s default wait, and camera 1 is held for 2 s by its
            // PreviewCamSettings.
            rig = Make<LanePreviewCam>(r => {
                r.waitTime = 1;
                r.cams = new[] { Make<CinemachineVirtualCamera>("Cam0", r.transform), Make<CinemachineVirtualCamera>("Cam1", r.transform),
                    Make<CinemachineVirtualCamera>("Cam2", r.transform) };
                r.cams[1].gameObject.AddComponent<PreviewCamSettings>().cameraTime = 2;
            }, "Preview Rig");
            // The turn graph enters PreGame on the lane's PreGame event, before the preview rig starts.
            gm.currentState = GameState.PreGame;
        };
        gm.LoadLane();
        Run(2.05f);
        Assert.Equal("PreGame", LastEvent(gm));
        Assert.NotNull(gm.laneManager.pinLocation);
        Assert.Same(rig, preview.currentLanePreviewCam);
        ui.CheckGameState();
        Assert.True(ui.uiPreview.activeSelf);
        Assert.False(ui.uiGame.activeSelf);
        Assert.Equal("Stage 9-9", preview.laneNumber.Text);

        // Camera 0 gives way to camera 1 after about 1 s. Camera 1 is still current 1.5 s later
        // and has switched to camera 2 by 2.05 s. Camera 2 lasts 1 s and then wraps back to camera
        // 0.
        Assert.Same(rig.cams[0], rig.currentCam);
        Run(1.05f);
        Assert.Same(rig.cams[1], rig.currentCam);
        Assert.False(rig.cams[0].gameObject.activeSelf);
        // A camera switch leaves blackFade at least half opaque.
        Assert.InRange(gm.fadeManager.blackFade.color.a, 0.5f, 1f);
        Run(1.5f);
        Assert.Same(rig.cams[1], rig.currentCam);
        Run(0.55f);
        Assert.Same(rig.cams[2], rig.currentCam);
        Run(1.05f);
        Assert.Same(rig.cams[0], rig.currentCam);

        Hold(KeyCode.Return);
        Assert.Equal("BallReady", LastEvent(gm));
        Run(0.3f);
        Assert.Equal(10, gm.laneManager.pinSetScript.pins.Count);
        gm.currentState = GameState.Aiming;
        ui.CheckGameState();
        Assert.True(ui.uiGame.activeSelf);
        Assert.False(rig.gameObject.activeSelf);
        // Every preview camera is set back to priority 0, so none keeps control of the view.
        Assert.All(rig.cams, c => Assert.Equal(0, c.Priority));
        Run(1.05f);
        // The preview UI hides about a second after the game UI appears.
        Assert.False(ui.uiPreview.activeSelf);
    }

    [Theory]
    [InlineData(GameState.Menu, true, false)]
    [InlineData(GameState.Nursery, false, false)]
    [InlineData(GameState.Intro, false, false)]
    public void EachStateShowsItsUiGroups(GameState state, bool menuShown, bool gameShown) {
        GameManager gm = Game();
        UI_Manager ui = gm.uiMenuManager;
        gm.currentState = state;
        ui.CheckGameState();
        Assert.Equal(menuShown, ui.uiMenu.activeSelf);
        Assert.Equal(gameShown, ui.uiGame.activeSelf);
        Assert.False(ui.uiDebug.activeSelf);
        Assert.False(ui.uiPreview.activeSelf);
    }
}

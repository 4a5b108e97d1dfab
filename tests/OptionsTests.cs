/*
 * Saved options are checked to come back after a restart and to load into menu widgets. NewMenu
 * gives both volumes camera and CRT overrides and a 640 by 480 enhanced resolution. After
 * Engine.Reset, the new audio manager restores main and SFX volume, and a new menu restores BGM,
 * CRT, scanlines, frame limit, rumble, dark mode, screen mode and resolution. The widgets must
 * load saved values without firing listeners, and the frame limit button must step on from the
 * saved index and wrap to off.
 */
using System;
using HauntedPSX.RenderPipelines.PSX.Runtime;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OptionsTests : GameTest {
    // A menu script of its own, which loads the saved options when it wakes; its volumes hold the camera and CRT overrides.
    static MenuScript NewMenu() => Make<MenuScript>(menu => {
        menu.v.profile.Add<CameraVolume>();
        menu.v.profile.Add<CathodeRayTubeVolume>();
        menu.renderTexVolume.profile.Add<CameraVolume>();
        menu.renderTexVolume.profile.Add<CathodeRayTubeVolume>();
        Example.SceneKit.Set(menu, "enhancedResolution", new Vector2(640, 480));
    }, "Menu");

    static float Db(GameManager gm, string name) {
        // The read fails the test if the mixer has no parameter with that name.
        Assert.True(gm.audioManager.mixer.GetFloat(name, out float db));
        return db;
    }

    [Fact]
    public void OptionsSetInTheMenuAreAppliedAgainByTheMenuAfterARestart() {
        Game();
        MenuScript menu = NewMenu();
        Run(0.2f);
        // Volumes are linear from 0 to 1 and the mixer gets 20·log10 of them: 0.5 gives about
        // -6.02 dB, 0.25 about -12.04 dB and 0.1 gives -20 dB.
        menu.SetVolumeMain(0.5f);
        menu.SetVolumeSFX(0.25f);
        menu.SetVolumeBGM(0.1f);
        menu.CRTRenderToggle(true);
        menu.SetScanlineIntensity(0.2f);
        // Frame limit index 3 shows as "90". The theory below maps 1 to "30", 4 to "144" and 0 to
        // "Off".
        menu.SetFrameLimit(3);
        menu.ToggleRumble(false);
        menu.ToggleDarkMode(true);
        menu.FullScreenToggle(false);
        menu.ResolutionToggle(true);
        menu.VSyncToggle(false);
        Assert.Equal(0, QualitySettings.vSyncCount);

        Engine.Reset(); // a restart: objects, mixer and screen are new, the save folder stays
        GameManager gm = Game();
        Assert.Equal(20 * Math.Log10(0.5), Db(gm, "VolMain"), 3); // set by the audio manager's own start
        Assert.Equal(20 * Math.Log10(0.25), Db(gm, "VolSFX"), 3);
        menu = NewMenu();
        Run(0.2f);

        Assert.Equal(20 * Math.Log10(0.5), Db(gm, "VolMain"), 3);
        Assert.Equal(20 * Math.Log10(0.25), Db(gm, "VolSFX"), 3);
        Assert.Equal(-20, Db(gm, "VolBGM"), 3);
        menu.renderTexVolume.profile.TryGet(out CathodeRayTubeVolume crt);
        Assert.True(crt.isEnabled.value);
        Assert.Equal(0.2f, crt.scanlineSharpness.value, 4);
        menu.renderTexVolume.profile.TryGet(out CameraVolume cam);
        Assert.True(cam.isFrameLimitEnabled.value);
        Assert.Equal(90, cam.frameLimit.value);
        menu.v.profile.TryGet(out cam);
        // With the resolution toggle on, v's camera override takes the 480 height from
        // enhancedResolution.
        Assert.Equal(480, cam.targetRasterizationResolutionHeight.value);
        Assert.Equal("90", menu.frameLimitText.text);
        // Rumble turned off leaves rumbleMult at 0.
        Assert.Equal(0, gm.rumbleMult);
        Assert.True(gm.darkMode);
        Assert.False(Screen.fullScreen);
        Assert.Equal(1280, Screen.width);
    }

    [Fact]
    public void OptionWidgetsShowTheSavedValuesWithoutFiringTheirCallbacks() {
        GameManager gm = Game();
        MenuScript menu = NewMenu();
        Run(0.2f);
        menu.SetVolumeBGM(0.1f);
        menu.ToggleRumble(false);

        int callbacks = 0;
        OptionLoadSettings sliderOption = Make<OptionLoadSettings>("BGM Slider");
        sliderOption.varName = "o_VolumeBGM";
        // The listener counts any callback, so the test can tell whether loading a value notified
        // anyone.
        sliderOption.sliderObj.onValueChanged.AddListener(_ => callbacks++);
        OptionLoadSettings toggleOption = Make<OptionLoadSettings>("Rumble Toggle");
        // With its slider removed, this option is handled as a toggle whose default is true, yet
        // the saved false must win.
        toggleOption.sliderObj = null;
        toggleOption.varName = "o_RumbleToggle";
        toggleOption.defaultBool = true;
        // The toggle starts on silently, so loading the saved false is a real change that would
        // reach a listener if it notified.
        toggleOption.toggleObj.SetIsOnWithoutNotify(true);
        toggleOption.toggleObj.onValueChanged.AddListener(_ => callbacks++);
        toggleOption.markScript = Make<Image>("Check").gameObject.AddComponent<ToggleCheckMark>();
        Slider loadSlider = Make<Slider>("Volume Slider");
        loadSlider.gameObject.AddComponent<LoadSlider>().variableName = "o_VolumeBGM";
        Engine.Step(1 / 60f);

        Assert.Equal(0.1f, sliderOption.sliderObj.value, 4);
        Assert.Equal(0.1f, loadSlider.value, 4);
        Assert.False(toggleOption.toggleObj.isOn);
        // An unchecked toggle shows its check mark in gray.
        Assert.Equal(Color.gray, toggleOption.markScript.GetComponent<Image>().color);
        Assert.Equal(0, callbacks);
    }

    [Theory]
    [InlineData(0, 1, "30")]
    [InlineData(3, 4, "144")]
    [InlineData(4, 0, "Off")]
    public void TheFrameLimitButtonStepsOnFromTheSavedLimitAndWrapsToOff(int saved, int next, string shown) {
        GameManager gm = Game();
        // A first menu writes the starting index, and a second menu is the one whose button is
        // pressed.
        NewMenu().SetFrameLimit(saved);
        MenuScript menu = NewMenu();

        menu.ToggleFrameLimit();

        Assert.Equal(shown, menu.frameLimitText.text);
        Assert.Equal(shown, menu.frameLimitTextPause.text);
        // The saved index moves to next. The -1 default would show up if nothing were saved.
        Assert.Equal(next, ES3.Load("o_FrameLimit", gm.saveName, -1));
    }
}

/*
 * Drives the menus and the options screen. Menu changes go through a PlayMaker state machine: the
 * swap methods hand it a target menu and an event, and are ignored while its swapping flag is set.
 * Awake loads each option from the ES3 save file with a default and applies it through the same
 * setter the menu uses. Most setters also write their value back, keeping the file and the render
 * volumes, screen, audio manager and game manager in step. Lane selection and custom MIDI calls
 * are passed on to the game manager and its audio manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PublicEnums;
using HutongGames.PlayMaker;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using UnityEngine.Rendering;
using HauntedPSX.RenderPipelines.PSX.Runtime;
using UnityEngine.Rendering.Universal;

public class MenuScript : MonoBehaviour
{
    public PlayMakerFSM menuSwapFSM;
    public GameObject defaultMenu;
    public GameObject currentSelectedItem;

    GameManager gm;
    public GameObject[] menuList;

    public UI_StagePreview stagePreview;
    public Transform selector;

    public Menu_LaneDisplay currentLaneDisplay;
    public GameObject currentLanePreviewPrefab;

    public RenderTexture mainRenderTex;

    [Header("Audio")]
    public AudioClip[] audioClips;
    public float[] audioVolume;
    public float[] audioPitch;

    [Header("Options")]
    public Volume v;
    public Volume renderTexVolume;
    /// <summary>
    /// Volume components cached by the last TryGet that found them; VSyncToggle reads camVolume
    /// without fetching it, so it relies on ResolutionToggle having run, as Awake does.
    /// </summary>
    CathodeRayTubeVolume crtVolume;
    CameraVolume camVolume;
    CameraVolume camVolumeRT;
    TonemapperVolume toneVolume;

    /// <summary>
    /// Rasterization sizes that ResolutionToggle writes to the main volume's camera component:
    /// enhanced when on, retro when off.
    /// </summary>
    [SerializeField]
    Vector2 retroResolution;
    [SerializeField]
    RenderTexture retroRT;
    [SerializeField]
    Vector2 enhancedResolution;
    [SerializeField]
    RenderTexture enhancedRT;

    /// <summary>
    /// Main and pause menu labels for the frame limit, always set together.
    /// </summary>
    public TextMeshProUGUI frameLimitText;
    public TextMeshProUGUI frameLimitTextPause;

    /// <summary>
    /// Option values as loaded in Awake; the setters save to ES3 without updating these, and
    /// afterward only ToggleFrameLimit changes one of them (frameLimit).
    /// </summary>
    public float VolMain;
    public float VolSFX;
    public float VolBGM;
    public bool TogCRT;
    public float scanlineIntensity;
    public float grateMaskIntensity;
    public float crtBloom;
    public float sharpness;
    public bool TogReso;
    public bool TogFullScreen;
    public bool TogRumble;
    public int frameLimit;
    public bool TogDarkMode;

    GameObject oldLane;
    GameObject newLane;

    private void Start()
    {

    }

    void Awake()
    {
        gm = GameManager.Instance;

        // Each key falls back to its default when missing, e.g. a fresh save gives main volume
        // 0.8, SFX 1 and BGM 0.3.
        VolMain = ES3.Load<float>("o_VolumeMain", gm.saveName, 0.8f);
        VolSFX = ES3.Load<float>("o_VolumeSFX", gm.saveName, 1);
        VolBGM = ES3.Load<float>("o_VolumeBGM", gm.saveName, 0.3f);
        TogCRT = ES3.Load<bool>("o_CRT", gm.saveName, false);
        scanlineIntensity = ES3.Load<float>("o_ScanlineIntensity", gm.saveName, 0.5f);
        grateMaskIntensity = ES3.Load<float>("o_GrateMaskIntensity", gm.saveName, 0.25f);
        crtBloom = ES3.Load<float>("o_CRTBloom", gm.saveName, 0);
        sharpness = ES3.Load<float>("o_Sharpness", gm.saveName, 1);
        TogFullScreen = ES3.Load<bool>("o_FullScreen", gm.saveName, true);
        TogRumble = ES3.Load<bool>("o_RumbleToggle", gm.saveName, true);
        frameLimit = ES3.Load<int>("o_FrameLimit", gm.saveName, 1);
        TogDarkMode = ES3.Load<bool>("o_DarkMode", gm.saveName, false);

        // The volumes are applied 0.1 s later through DOTween delayed calls, while the other
        // options below are applied at once.
        DOVirtual.DelayedCall(0.1f, () => { SetVolumeMain(VolMain); });
        DOVirtual.DelayedCall(0.1f, () => { SetVolumeSFX(VolSFX); });
        DOVirtual.DelayedCall(0.1f, () => { SetVolumeBGM(VolBGM); });

        // Applying the loaded values saves them again under the same keys, so the defaults get
        // written to a fresh save.
        CRTRenderToggle(TogCRT);

        // Enhanced resolution is loaded straight into the setter and kept in no field.
        ResolutionToggle(ES3.Load<bool>("o_EnhancedRes", gm.saveName, false));

        FullScreenToggle(TogFullScreen);

        SetScanlineIntensity(scanlineIntensity);
        SetGrateMaskIntensity(grateMaskIntensity);
        SetCRTBloom(crtBloom);
        SetSharpness(sharpness);

        ToggleRumble(TogRumble);

        SetFrameLimit(frameLimit);

        ToggleDarkMode(TogDarkMode);
    }

    public void MenuSwapTo(GameObject targetMenu)
    {
        // While the FSM reports a swap in progress, the request is dropped, not queued.
        if (!menuSwapFSM.FsmVariables.FindFsmBool("swapping").Value)
        {
            menuSwapFSM.FsmVariables.FindFsmGameObject("menuTarget").Value = targetMenu;
            menuSwapFSM.SendEvent("Menu_Swap");
        }
    }

    public void MenuSwapToQuick(GameObject targetMenu)
    {
        if (!menuSwapFSM.FsmVariables.FindFsmBool("swapping").Value)
        {
            menuSwapFSM.FsmVariables.FindFsmGameObject("menuTarget").Value = targetMenu;
            menuSwapFSM.SendEvent("Menu_SwapQuick");
        }
    }

    public void MenuSwapToFade(GameObject targetMenu)
    {
        if (!menuSwapFSM.FsmVariables.FindFsmBool("swapping").Value)
        {
            menuSwapFSM.FsmVariables.FindFsmGameObject("menuTarget").Value = targetMenu;
            menuSwapFSM.SendEvent("Menu_SwapFade");
        }
    }

    public void MenuOpen()
    {
        // Opening is not guarded by the swapping flag and always targets defaultMenu.
        menuSwapFSM.FsmVariables.FindFsmGameObject("menuTarget").Value = defaultMenu;
        menuSwapFSM.SendEvent("Menu_Open");
    }

    public void MenuClose()
    {
        menuSwapFSM.SendEvent("Menu_Close");
    }

    public void DeactivateMenus()
    {
        for (int i = 0; i < menuList.Length; i++)
        {
            menuList[i].SetActive(false);
        }
    }

    public void PlayMenuSound(int index)
    {
        // Only audioClips is bounds-checked, so audioVolume and audioPitch need at least as many
        // entries as audioClips.
        if (index < audioClips.Length)
        {
            gm.audioManager.PlayLocal(audioClips[index], audioVolume[index], audioPitch[index]);
        }
    }

    public void ResolutionToggle(bool toggle)
    {
        // Both profiles must hold a CameraVolume, but only the main volume's resolution changes;
        // the choice is saved even when either lookup fails.
        if (v.profile.TryGet<CameraVolume>(out camVolume) && renderTexVolume.profile.TryGet<CameraVolume>(out camVolumeRT))
        {
            if (toggle)
            {
                camVolume.targetRasterizationResolutionHeight.value = (int)enhancedResolution.y;
                camVolume.targetRasterizationResolutionWidth.value = (int)enhancedResolution.x;
            }
            else
            {
                camVolume.targetRasterizationResolutionHeight.value = (int)retroResolution.y;
                camVolume.targetRasterizationResolutionWidth.value = (int)retroResolution.x;
            }
        }

        ES3.Save("o_EnhancedRes", toggle, gm.saveName);
    }

    public void CRTRenderToggle(bool toggle)
    {
        // The CRT effect lives on the render-texture volume; the toggle is saved whether or not
        // the component is found.
        if (renderTexVolume.profile.TryGet<CathodeRayTubeVolume>(out crtVolume))
        {
            crtVolume.isEnabled.value = toggle;
            Debug.Log("CRT: " + toggle);
        }
        else
        {
            Debug.Log("CRT Volume not found");
        }

        ES3.Save("o_CRT", toggle, gm.saveName);
    }

    public void SetGamma(float gamma)
    {
        if (v.profile.TryGet<TonemapperVolume>(out toneVolume))
        {
            // The gamma value goes straight into the tonemapper's grey point out and is not saved.
            toneVolume.graypointOut.value = gamma;
        }
    }

    public void SetGraphicsDefaults()
    {
        CRTRenderToggle(false);
        ResolutionToggle(false);
    }

    public void ControlsInvertX(bool toggle)
    {

    }

    public void FullScreenToggle(bool toggle)
    {
        if (toggle)
        {
            // Full screen uses a maximized window at the monitor's current resolution; windowed
            // always drops to 1280 by 720.
            Screen.fullScreenMode = FullScreenMode.MaximizedWindow;
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        }
        else
        {
            Screen.SetResolution(1280, 720, false);
        }

        ES3.Save("o_FullScreen", toggle, gm.saveName);
    }

    public void VSyncToggle(bool toggle)
    {
        // V-sync and the camera frame limit exclude each other: turning v-sync on disables the
        // limit. This setting is not saved.
        camVolume.isFrameLimitEnabled.value = !toggle;

        if (!toggle)
        {
            QualitySettings.vSyncCount = 0;
        }
        else if (Screen.currentResolution.refreshRate > 60)
        {
            // Above 60 Hz, v-sync waits for every second vertical blank, so a 120 Hz display runs
            // at 60 fps and a 144 Hz one at 72.
            QualitySettings.vSyncCount = 2;
        }
        else
        {
            QualitySettings.vSyncCount = 1;
        }

        Debug.Log("V Sync: " + toggle + " " + QualitySettings.vSyncCount);
    }

    public void SetScanlineIntensity(float v)
    {
        // These CRT setters save only when the component is found, so a missing component leaves
        // the stored value unchanged.
        if (renderTexVolume.profile.TryGet<CathodeRayTubeVolume>(out crtVolume))
        {
            crtVolume.scanlineSharpness.value = v;

            ES3.Save("o_ScanlineIntensity", v, gm.saveName);
        }
    }

    public void SetGrateMaskIntensity(float v)
    {
        if (renderTexVolume.profile.TryGet<CathodeRayTubeVolume>(out crtVolume))
        {
            // The slider is inverted into the minimum grate mask intensity, e.g. 0.25 stores 0.75;
            // the raw slider value is what gets saved.
            crtVolume.grateMaskIntensityMin.value = 1 - v;

            ES3.Save("o_GrateMaskIntensity", v, gm.saveName);
        }
    }

    public void SetCRTBloom(float v)
    {
        if (renderTexVolume.profile.TryGet<CathodeRayTubeVolume>(out crtVolume))
        {
            crtVolume.bloom.value = v;

            ES3.Save("o_CRTBloom", v, gm.saveName);
        }
    }

    public void SetSharpness(float sharp)
    {
        if (v.profile.TryGet<CathodeRayTubeVolume>(out crtVolume))
        {
            // Sharpness is stored inverted as the CRT bloom on the main volume, e.g. 0.6 gives
            // 0.4; a sharpness of exactly 1 gives 0 and switches that component off.
            crtVolume.bloom.value = 1 - sharp;

            if (1 - sharp == 0)
            {
                crtVolume.isEnabled.value = false;
            }
            else
            {
                crtVolume.isEnabled.value = true;
            }

            ES3.Save("o_Sharpness", sharp, gm.saveName);
        }
    }

    public void SetVolumeMain(float vol)
    {
        gm.audioManager.SetVolumeMain(vol);

        ES3.Save("o_VolumeMain", vol, gm.saveName);
    }

    public void SetVolumeSFX(float vol)
    {
        gm.audioManager.SetVolumeSFX(vol);

        ES3.Save("o_VolumeSFX", vol, gm.saveName);
    }

    public void SetVolumeBGM(float vol)
    {
        gm.audioManager.SetVolumeBGM(vol);

        ES3.Save("o_VolumeBGM", vol, gm.saveName);
    }

    public void ToggleRumble(bool b)
    {
        if (b)
        {
            // Rumble is a multiplier on the game manager, 1 when on and 0 when off.
            gm.rumbleMult = 1;
        }
        else
        {
            gm.rumbleMult = 0;
        }

        ES3.Save("o_RumbleToggle", b, gm.saveName);
    }

    /// <summary>
    /// Index 0 is off, 1 to 4 map to 30, 60, 90 and 144 fps; any other value is saved and turns the limit on, keeping the last rate.
    /// </summary>
    public void SetFrameLimit(int index)
    {
        if (renderTexVolume.profile.TryGet<CameraVolume>(out camVolumeRT))
        {
            if (index == 0)
            {
                camVolumeRT.isFrameLimitEnabled.value = false;
                frameLimitText.text = "Off";
                frameLimitTextPause.text = "Off";
            }
            else
            {
                camVolumeRT.isFrameLimitEnabled.value = true;
                if (index == 1)
                {
                    camVolumeRT.frameLimit.value = 30;
                    frameLimitText.text = "30";
                    frameLimitTextPause.text = "30";
                }
                if (index == 2)
                {
                    camVolumeRT.frameLimit.value = 60;
                    frameLimitText.text = "60";
                    frameLimitTextPause.text = "60";
                }
                if (index == 3)
                {
                    camVolumeRT.frameLimit.value = 90;
                    frameLimitText.text = "90";
                    frameLimitTextPause.text = "90";
                }
                if (index == 4)
                {
                    camVolumeRT.frameLimit.value = 144;
                    frameLimitText.text = "144";
                    frameLimitTextPause.text = "144";
                }
            }
        }

        // The index is saved even if the render-texture volume has no CameraVolume.
        ES3.Save("o_FrameLimit", index, gm.saveName);
    }

    public void ToggleFrameLimit()
    {
        // Cycles through the five settings, e.g. 4 wraps to 0 (off) and 0 steps to 1 (30 fps).
        frameLimit++;
        if (frameLimit > 4)
        {
            frameLimit = 0;
        }
        SetFrameLimit(frameLimit);
    }

    public void ToggleDarkMode(bool b)
    {
        // Dark mode only sets the game manager's flag here.
        gm.darkMode = b;

        ES3.Save("o_DarkMode", b, gm.saveName);
    }


    // L A N E   S E L E C T

    public void SetSelectorTarget(Transform t)
    {
        // The selector jumps to the target's world position with no tween.
        selector.position = t.position;
    }

    public void SelectNextLane()
    {
        gm.LaneSelectIncrease();
    }

    public void SelectPreviousLane()
    {
        gm.LaneSelectDecrease();
    }

    public void DisplayNewLane()
    {
        // Shows whatever lane the game manager holds as current.
        currentLaneDisplay.DisplayData(gm.currentLane);
    }

    IEnumerator LaneDisplayAnim()
    {
        yield return null;
    }

    public void LoadLane()
    {
        gm.LoadLane();
    }


    // W E B 

    public void OpenSteamPage()
    {
        Application.OpenURL("steam://store/YOUR_STEAM_APP_ID");
    }

    public void ToggleCustomMIDI(bool b)
    {
        // The custom MIDI flag is not saved; MIDITransport reads this flag to decide whether to
        // show its UI.
        gm.customMIDI = b;
        if (b)
        {
            gm.audioManager.StartCustomMidi();
        }
        else
        {
            gm.audioManager.StopCustomMidi();
        }
    }

    public void OpenMIDIDirectory()
    {
        // Opens Windows Explorer with the MIDI directory path selected.
        System.Diagnostics.Process.Start("explorer.exe", "/select," + gm.audioManager.midiScript.dir);
    }
}

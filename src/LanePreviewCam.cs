/*
 * Cycles preview virtual cameras while the game is in PreGame. Start registers this object with
 * the menu's stage preview and starts CameraTimer. CameraTimer activates one camera at a time in
 * array order, waiting each camera's PreviewCamSettings time or waitTime. Once the state leaves
 * PreGame, Update stops the timer and switches every camera off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;
using Debug = UnityEngine.Debug;

public class LanePreviewCam : MonoBehaviour
{
    GameManager gm;
    public CinemachineVirtualCamera[] cams = new CinemachineVirtualCamera[0];
    public CinemachineVirtualCamera currentCam;
    public float waitTime = 5;
    int index;
    bool invoked;
    bool triggeredOnce;
    PreviewCamSettings camSettings;

    Coroutine co;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;
        gm.uiMenuManager.uiMenu.GetComponent<MenuScript>().stagePreview.currentLanePreviewCam = this;
        // With no cameras assigned, falls back to the first virtual camera among the children.
        if (cams.Length == 0)
        {
            cams = new CinemachineVirtualCamera[1];
            cams[0] = GetComponentInChildren<CinemachineVirtualCamera>();
        }

        co = StartCoroutine(CameraTimer());
    }

    private void Update()
    {
        if(gm.currentState != GameState.PreGame)
        {
            StopCoroutine(co);
            SetCam(null);
            invoked = false;
        }
    }

    public void SetCam(CinemachineVirtualCamera cam)
    {
        Debug.Log("Setting Camera to: " + index);

        // Re-selecting the current camera does nothing, so no fade starts.
        if (currentCam == cam)
            return;

        foreach (CinemachineVirtualCamera c in cams)
        {
            if (c == cam)
            {
                // The first activation cuts straight in; every later switch starts a 3-second
                // BlackOut fade.
                if (triggeredOnce)
                {
                    gm.StartFade(FadeType.BlackOut, 3.0f);
                }
                else
                {
                    triggeredOnce = true;
                }
                c.gameObject.SetActive(true);
                currentCam = c;
            }
            else
            {
                c.gameObject.SetActive(false);
            }

        }
    }

    IEnumerator CameraTimer()
    {
        Debug.Log("Start CamTimer");
        while(gm.currentState == GameState.PreGame)
        {
            CameraSwitcher();

            float time = waitTime;
            // camSettings belongs to the camera just activated, so its cameraTime sets how long
            // that camera stays on.
            if (camSettings)
            {
                time = camSettings.cameraTime;
            }

            yield return new WaitForSeconds(time);
        }

        yield return null;
    }

    void CameraSwitcher()
    {
        invoked = true;
        SetCam(cams[index]);
        camSettings = cams[index].GetComponent<PreviewCamSettings>();


        index++;
        // Wraps around: with three cameras the order is 0, 1, 2, 0.
        if (index >= cams.Length)
        {
            index = 0;
        }
    }

    public void DisableCameras()
    {
        gameObject.SetActive(false);
        foreach (CinemachineVirtualCamera c in cams)
        {
            // Zeroes each camera's Priority as well as deactivating this object.
            c.Priority = 0;
        }
    }
}

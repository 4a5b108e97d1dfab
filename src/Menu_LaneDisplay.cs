/*
 * Shows the current lane on the lane select screen: its names, medal thresholds, best score,
 * earned medals and a preview that the player can turn and zoom. DisplayData runs from Start, from
 * each later enable and from MenuActivating. The preview prefab instance is stored on the parent
 * MenuScript, so the next DisplayData can destroy it.
 */
using InControl;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Menu_LaneDisplay : MonoBehaviour
{
    GameManager gm;

    public float displayDelay = 0.5f;
    public float initialDelay = 0.5f;

    [Header("References")]
    public MenuScript menuScript;
    public Button autoSelectButton;

    public TextMeshProUGUI textDesignation;
    public TextMeshProUGUI textName;

    public TextMeshProUGUI scoreBest;
    public TextMeshProUGUI scoreBronze;
    public TextMeshProUGUI scoreSilver;
    public TextMeshProUGUI scoreGold;

    public MeshFilter laneMesh;

    [Header("Medals")]
    public GameObject medalBronze;
    public GameObject medalSilver;
    public GameObject medalGold;
    public GameObject medalStar;

    [Header("Lane Display Controls")]
    public Transform laneRotateControl;
    public float rotateSpeed = 2;
    public Camera previewCam;
    public float zoomSpeed = 1;
    public Vector2 minMaxFOV = new Vector2(30, 100);
    public AudioSource rotateSource;
    public AudioSource zoomSource;

    void Awake()
    {
        medalBronze.SetActive(false);
        medalSilver.SetActive(false);
        medalGold.SetActive(false);
    }

    void Start()
    {
        gm = GameManager.Instance;
        menuScript = GetComponentInParent<MenuScript>();

        DisplayData(gm.currentLane);
    }

    // Update is called once per frame
    void Update()
    {
        if (gm.characterActions.MoveX2)
        {
            // The second stick axes turn the preview by axis times rotateSpeed degrees per second,
            // X around up and Y around left, e.g. full deflection with rotateSpeed 2 turns 2
            // degrees per second.
            laneRotateControl.localEulerAngles += (float)gm.characterActions.MoveX2 * rotateSpeed * Time.deltaTime * Vector3.up;
        }
        if (gm.characterActions.MoveY2)
        {
            laneRotateControl.localEulerAngles += (float)gm.characterActions.MoveY2 * rotateSpeed * Time.deltaTime * Vector3.left;
        }

        if (gm.characterActions.MoveY2 || gm.characterActions.MoveX2)
        {
            if (!rotateSource.isPlaying)
            {
                rotateSource.Play();
            }
        }
        else
        {
            rotateSource.Stop();
        }

        if (gm.characterActions.RotateLeft.IsPressed || gm.characterActions.RotateRight.IsPressed)
        {
            // RotateRight zooms in by narrowing the field of view and RotateLeft widens it;
            // holding both cancels out.
            float zoomDelta = 0;
            if (gm.characterActions.RotateRight.IsPressed)
            {
                zoomDelta -= zoomSpeed * Time.deltaTime;
            }
            if (gm.characterActions.RotateLeft.IsPressed)
            {
                zoomDelta += zoomSpeed * Time.deltaTime;
            }

            float fov = previewCam.fieldOfView;

            zoomSource.loop = true;
            // With a 0 to 1 normalization, the zoom pitch runs from 3 at the widest field of view
            // to 4 at the narrowest, using the value before this frame's change.
            zoomSource.pitch = 3 + (1 - NormalizeValue.Normalize(fov, minMaxFOV.x, minMaxFOV.y));
            if (!zoomSource.isPlaying)
            {
                zoomSource.Play();
            }

            previewCam.fieldOfView = Mathf.Clamp(fov + zoomDelta, minMaxFOV.x, minMaxFOV.y);
        }
        else
        {
            // On release, looping is turned off, so the clip that is playing finishes instead of
            // being cut.
            zoomSource.loop = false;
        }
    }

    private void OnEnable()
    {
        // gm is first set in Start, which runs after the first OnEnable, so the first display
        // comes from Start.
        if (gm)
        {
            DisplayData(gm.currentLane);
        }
        if (autoSelectButton)
        {
            autoSelectButton.Select();
        }
    }

    public void DisplayData(LaneDataScriptableObject laneData)
    {
        Destroy(menuScript.currentLanePreviewPrefab);
        laneMesh.mesh = null;

        textDesignation.text = laneData.LaneDesignation;
        textName.text = laneData.LaneName;

        scoreBronze.text = laneData.ScoreBronze.ToString();
        scoreSilver.text = laneData.ScoreSilver.ToString();
        scoreGold.text = laneData.ScoreGold.ToString();

        // A lane with a preview prefab gets an instance of it under the mesh's parent; otherwise
        // the plain lane mesh is shown.
        if (!laneData.LanePreviewPrefab)
        {
            laneMesh.mesh = laneData.LaneMesh;
        }
        else
        {
            menuScript.currentLanePreviewPrefab = Instantiate(laneData.LanePreviewPrefab, laneMesh.transform.parent);
        }

        CheckTrophies();

        StartCoroutine(WaitSelect());
    }

    void CheckTrophies()
    {
        medalBronze.SetActive(false);
        medalSilver.SetActive(false);
        medalGold.SetActive(false);
        medalStar.SetActive(false);

        // Best score and star come from the save, keyed by the game manager's current lane name
        // plus a suffix, not by the laneData argument; they default to 0 and no star.
        int bestScore = ES3.Load(gm.currentLane.name + "_score", gm.saveName, 0);
        bool hasStar = ES3.Load(gm.currentLane.name + "_star", gm.saveName, false);

        scoreBest.text = bestScore.ToString();

        // Medals appear one after another, e.g. with 0.5 s delays, bronze at 1.0 s, silver at 1.5
        // s and gold at 2.0 s. Medals still pending from an earlier lane are dropped first.
        DOTween.Kill(this);
        // Each threshold is checked on its own, and increase counts the medals already scheduled,
        // so a skipped medal leaves no gap. A score over bronze and gold but under silver shows
        // gold at initialDelay plus twice displayDelay.
        float increase = 1;

        if (bestScore >= gm.currentLane.ScoreBronze)
        {
            DOVirtual.DelayedCall(initialDelay + displayDelay, () => medalBronze.SetActive(true)).SetTarget(this);
            increase++;
        }
        if (bestScore >= gm.currentLane.ScoreSilver)
        {
            DOVirtual.DelayedCall(initialDelay + (displayDelay * increase), () => medalSilver.SetActive(true)).SetTarget(this);
            increase++;
        }
        if (bestScore >= gm.currentLane.ScoreGold)
        {
            DOVirtual.DelayedCall(initialDelay + (displayDelay * increase), () => medalGold.SetActive(true)).SetTarget(this);
            increase++;
        }
        if (hasStar)
        {
            DOVirtual.DelayedCall(initialDelay + (displayDelay * increase), () => medalStar.SetActive(true)).SetTarget(this);
        }
    }

    IEnumerator WaitSelect()
    {
        // Selection is repeated after two end-of-frame waits, on top of the immediate Select in
        // OnEnable.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        if (autoSelectButton)
        {
            autoSelectButton.Select();
        }

        yield return null;
    }

    public void MenuActivating()
    {
        DisplayData(gm.currentLane);
    }
}

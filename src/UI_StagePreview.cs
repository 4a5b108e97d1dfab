/*
 * Shows the current lane's designation and name in 3D text and slides the background elements in
 * each time the object starts or is re-enabled. DeactivatePreview slides them out, turns off any
 * preview camera, blanks the text at once and hides the object after deactivateSpeed seconds.
 */
using UnityEngine;
using MText;
using DG.Tweening;

public class UI_StagePreview : MonoBehaviour
{
    private GameManager gm;
    public Modular3DText laneNumber;
    public Modular3DText laneName;
    
    public LaneDataScriptableObject currentLane;

    public UI_ButtonMove[] bgs;

    public LanePreviewCam currentLanePreviewCam;

    public float activateSpeed = 2f;
    public float deactivateSpeed = 1f;

    void Start()
    {
        gm = GameManager.Instance;
        currentLane = gm.currentLane;

        laneNumber.UpdateText(currentLane.LaneDesignation);
        laneName.UpdateText(currentLane.LaneName);

        foreach (UI_ButtonMove element in bgs)
        {
            element.ActivateMove(activateSpeed);
        }
    }

    private void OnEnable()
    {
        // Unity calls OnEnable before Start on first activation, so gm is fetched here when still
        // unset, and the setup then runs in both methods.
        if (!gm)
        {
            gm = GameManager.Instance;
        }

        currentLane = gm.currentLane;

        laneNumber.UpdateText(currentLane.LaneDesignation);
        laneName.UpdateText(currentLane.LaneName);

        foreach (UI_ButtonMove element in bgs)
        {
            element.ActivateMove(activateSpeed);
        }
    }

    public void DeactivatePreview()
    {
        foreach (UI_ButtonMove element in bgs)
        {
            element.DeactivateMove(deactivateSpeed);
        }

        if (currentLanePreviewCam != null)
        {
            currentLanePreviewCam.DisableCameras();
        }

        // The delay matches the slide-out time and ignores time scale, so the object still hides
        // while time is scaled to zero.
        DOVirtual.DelayedCall(deactivateSpeed, () => this.gameObject.SetActive(false), true);
        laneName.UpdateText("");
        laneNumber.UpdateText("");
    }
}

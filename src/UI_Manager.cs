/*
 * Switches the top-level UI groups to match the game manager's current state and offers simple
 * on/off toggles for two skyboxes. CheckGameState reads the state once per call, so it must be
 * called again after each state change for the panels to follow.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using Cinemachine;
using UnityEngine.UI;

public class UI_Manager : MonoBehaviour
{
	GameManager gm;

	public GameObject uiDebug;
    public GameObject uiGame;
    public GameObject uiMenu;
	public GameObject uiPreview;
    public GameObject Skybox;
    public GameObject Skybox2;

    public FrameResultsDisplay frameResultsDisplay;
    public PinDisplayManager pinDisplayManager;

	[Header("Pause Menu")]
	public GameObject pauseMenu;
	public GameObject worldSpaceSpriteUI;
    public GameObject ballInfoParticles;

    [Header("Tutorial")]
    public TutorialManager tutorialManager;

    private void Awake()
    {
        // The game manager is fetched in Awake, so its instance must already exist when this
        // component wakes.
        gm = GameManager.Instance;
    }

    public void CheckGameState()
    {
        if(gm.currentState == GameState.Menu)
        {
            uiMenu.SetActive(true);
            uiGame.SetActive(false);
            uiDebug.SetActive(false);
            uiPreview.SetActive(false);
        }
        else if(gm.currentState == GameState.PreGame)
        {
            uiMenu.SetActive(false);
            uiGame.SetActive(false);
            uiDebug.SetActive(false);
            uiPreview.SetActive(true);
        }
        else if (gm.currentState == GameState.Nursery)
        {
            uiMenu.SetActive(false);
            uiGame.SetActive(false);
            uiDebug.SetActive(false);
            uiPreview.SetActive(false);
        }
        else if (gm.currentState == GameState.Intro)
        {
            uiMenu.SetActive(false);
            uiGame.SetActive(false);
            uiDebug.SetActive(false);
            uiPreview.SetActive(false);
            // Intro and gameplay states call DeactivatePreview, so the preview panel must carry a
            // UI_StagePreview component.
            uiPreview.GetComponent<UI_StagePreview>().DeactivatePreview();
        }
        else
        {
            uiMenu.SetActive(false);
            uiGame.SetActive(true);
            uiDebug.SetActive(true);
            uiPreview.GetComponent<UI_StagePreview>().DeactivatePreview();
        }
    }

    public void UIOff()
    {
        uiMenu.SetActive(false);
        uiGame.SetActive(false);
        uiDebug.SetActive(false);
        uiPreview.SetActive(false);
    }

    public void SkyboxEnable(bool val)
    {
        Skybox.SetActive(val);
    }
    public void Skybox2Enable(bool val)
    {
        Skybox2.SetActive(val);
    }
}

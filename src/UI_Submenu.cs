/*
 * Controls one submenu page. On enable it plays an optional sound, shows or hides the shared
 * selector, and selects defaultSelect two frame ends later. Cancel or ReturnToPreviousMenu swaps
 * to returnMenu through the parent MenuScript, with or without a fade. Buttons slide in through
 * MenuActivatingSub or MenuActivatingSubTime and out through MenuDeactivatingSub; the CanvasGroup
 * stays non-interactable while they move, until MenuActivated is called. Each selection made here
 * is also stored in menuScript.currentSelectedItem.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MyBox;

public class UI_Submenu : MonoBehaviour
{
    public GameObject defaultSelect;
    public GameObject defaultSelect2;
    public MenuScript menuScript;
    public GameObject returnMenu;
    /// <summary>
    /// When set, returning uses MenuSwapToFade instead of MenuSwapTo.
    /// </summary>
    public bool returnTileFade;
    public bool selectorEnabled;

    private GameManager gm;
    private CanvasGroup canvasGroup;

    public UI_ButtonMove[] ButtonList;

    public bool activateButtonsOnStart;
    public float buttonMovetime = 1f;
    /// <summary>
    /// Per-button time spread, as fractions of buttonMovetime.
    /// </summary>
    public Vector2 moveSpeedVarianceMult = new Vector2(-.5f, .5f);

    [Header("Enable Audio")]
    public AudioClip clip;
    public float volume;
    public float pitch;

    [Header("Disable Audio")]
    public AudioClip clipDisable;
    public float volumeDisable;
    public float pitchDisable;

    void Start()
    {
        gm = GameManager.Instance;

        if (!menuScript)
        {
            menuScript = GetComponentInParent<MenuScript>();
        }

        canvasGroup = GetComponent<CanvasGroup>();

        if (activateButtonsOnStart)
        {
            foreach (UI_ButtonMove buttonMove in ButtonList)
            {
                // Each button gets its own random time so they arrive unevenly: buttonMovetime 1
                // with variance (-.5, .5) gives 0.5 to 1.5 seconds.
                float moveTime = buttonMovetime + Random.Range(buttonMovetime * moveSpeedVarianceMult.x, buttonMovetime * moveSpeedVarianceMult.y);
                buttonMove.ActivateMove(moveTime);
            }
        }
    }

    
    void Update()
    {
        // Without a returnMenu, Cancel does nothing on this page.
        if (gm.characterActions.Cancel.WasPressed && returnMenu)
        {          
            if (!returnTileFade)
            {
                menuScript.MenuSwapTo(returnMenu);
            }
            else
            {
                menuScript.MenuSwapToFade(returnMenu);
            }
        }
    }

    private void OnEnable()
    {
        // OnEnable runs before Start, so gm and menuScript are looked up here as well.
        gm = GameManager.Instance;

        if (!menuScript)
        {
            menuScript = GetComponentInParent<MenuScript>();
        }

        StartCoroutine(WaitToSelect());
        // menuScript must exist by this point, either assigned or found on a parent.
        menuScript.selector.gameObject.SetActive(selectorEnabled);
        if (clip)
        {
            gm.audioManager.PlayLocal(clip, volume, pitch);
        }
    }

    private void ForceSelectGameObject(GameObject gameObject)
    {
        if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == gameObject)
        {
            UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(null);
        }
        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(gameObject);
        // Keeps MenuScript's record of the selection in step with the EventSystem.
        menuScript.currentSelectedItem = gameObject;
    }

    private IEnumerator WaitToSelect()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        ForceSelectGameObject(defaultSelect);
        yield return null;
    }
    private IEnumerator WaitToSelect(GameObject selectObj)
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        ForceSelectGameObject(selectObj);
        yield return null;
    }

    public void ReturnToPreviousMenu()
    {
        if (returnMenu)
        {
            if (!returnTileFade)
            {
                menuScript.MenuSwapTo(returnMenu);
            }
            else
            {
                menuScript.MenuSwapToFade(returnMenu);
            }
        }
    }

    public void MenuActivatingSub()
    {
        if (canvasGroup)
        {
            // Input stays blocked while the buttons slide; MenuActivated turns it back on.
            canvasGroup.interactable = false;
        }

        foreach (UI_ButtonMove buttonMove in ButtonList)
        {
            if (buttonMove)
            {
                float moveTime = buttonMovetime + Random.Range(buttonMovetime * moveSpeedVarianceMult.x, buttonMovetime * moveSpeedVarianceMult.y);
                buttonMove.ActivateMove(moveTime);
            }
        }
    }

    public void MenuActivatingSubTime(float time)
    {
        if (canvasGroup)
        {
            canvasGroup.interactable = false;
        }

        foreach (UI_ButtonMove buttonMove in ButtonList)
        {
            if (buttonMove)
            {
                // Unlike MenuActivatingSub, every button uses the given time with no random
                // spread.
                buttonMove.ActivateMove(time);
            }
        }
    }

    public void MenuDeactivatingSub()
    {
        if (canvasGroup)
        {
            // Deactivating also leaves the group non-interactable.
            canvasGroup.interactable = false;
        }

        foreach (UI_ButtonMove buttonMove in ButtonList)
        {
            if (buttonMove)
            {
                buttonMove.DeactivateMove(1f);
            }
        }

        if (clipDisable)
        {
            gm.audioManager.PlayLocal(clipDisable, volumeDisable, pitchDisable);
        }
    }

    public void MenuActivated()
    {
        if (canvasGroup)
        {
            canvasGroup.interactable = true;
        }
    }

    public void AudioPlayEnable()
    {
        gm.audioManager.PlayLocal(clip, volume, pitch);
    }

    public void AudioPlayDisable()
    {
        gm.audioManager.PlayLocal(clipDisable, volumeDisable, pitchDisable);
    }

    public void SelectDefault()
    {
        StartCoroutine(WaitToSelect());
    }

    public void SelectDefault2()
    {
        // Selects defaultSelect2 after the same two-frame-end wait used for defaultSelect.
        StartCoroutine(WaitToSelect(defaultSelect2));
    }
}

/*
 * Keeps a default UI element selected in the EventSystem. It selects defaultSelect two frame ends
 * after start or enable, and again whenever any mouse button is released, so keyboard and gamepad
 * navigation always has a starting point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class UI_SelectOverride : MonoBehaviour
{
    public GameObject defaultSelect;

    private GameManager gm;

    private void Start()
    {
        gm = GameManager.Instance;
        StartCoroutine(WaitToSelect());
    }

    private void OnEnable()
    {
        StartCoroutine(WaitToSelect());
    }

    private void LateUpdate()
    {
        if (gm.characterActions.MouseClickL.WasReleased || gm.characterActions.MouseClickR.WasReleased || gm.characterActions.MouseClickM.WasReleased)
        {
            EventSystem.current.SetSelectedGameObject(defaultSelect);
        }
    }

    private IEnumerator WaitToSelect()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        ForceSelectGameObject(defaultSelect);
        yield return null;
    }

    private void ForceSelectGameObject(GameObject gameObject)
    {
        // Clears the selection first when the target is already selected, because selecting the
        // same object again would send no new select event.
        if (EventSystem.current.currentSelectedGameObject == gameObject)
        {
            EventSystem.current.SetSelectedGameObject(null);
        }
        EventSystem.current.SetSelectedGameObject(gameObject);
    }
}

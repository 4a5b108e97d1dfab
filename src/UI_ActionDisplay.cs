/*
 * Shows the current action as an icon that flips: the image shrinks horizontally to zero, swaps
 * sprite, then grows back, with the clip played at each half. Each public method stops any
 * transition still running before starting its own, so a stopped flip never sets its sprite and
 * the latest request decides what is shown. Start must have run before any call, since it caches
 * the game manager and the child Image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_ActionDisplay : MonoBehaviour
{
    GameManager gm;
    Image imageObj;
    public Sprite actionAim;
    public Sprite actionPower;
    public Sprite actionSpin;
    public float transitionTime = 0f;

    [Header("Audio")]
    public AudioClip clip;
    public float volume = 0.25f;
    public float pitch = 1f;

    /// <summary>
    /// Handle of the running transition, kept so that a new request can stop the previous coroutine
    /// mid-flip.
    /// </summary>
    Coroutine co;

    private void Start()
    {
        gm = GameManager.Instance;
        imageObj = GetComponentInChildren<Image>();
    }

    public void ActionAim()
    {
        if (co != null)
        {
            StopCoroutine(co);
        }
        co = StartCoroutine(ActionTransition(actionAim, transitionTime));
    }
    public void ActionPower()
    {
        if (co != null)
        {
            StopCoroutine(co);
        }
        co = StartCoroutine(ActionTransition(actionPower, transitionTime));
    }

    public void ActionSpin()
    {
        if (co != null)
        {
            StopCoroutine(co);
        }
        co = StartCoroutine(ActionTransition(actionSpin, transitionTime));
    }

    public void ActionNone()
    {
        if (co != null)
        {
            StopCoroutine(co);
        }
        co = StartCoroutine(ActionTransitionNone(transitionTime));
    }

    IEnumerator ActionTransition(Sprite tex, float time)
    {
        gm.audioManager.PlayLocal(clip, volume, pitch);
        imageObj.rectTransform.DOScaleX(0, time);
        // The sprite is swapped only after the shrink has had its full time, so the change happens
        // while the image is at zero width.
        yield return new WaitForSeconds(time);
        gm.audioManager.PlayLocal(clip, volume, pitch);
        imageObj.sprite = tex;
        imageObj.rectTransform.DOScaleX(1, time);
        yield return null;
    }

    IEnumerator ActionTransitionNone(float time)
    {
        gm.audioManager.PlayLocal(clip, volume, pitch);
        imageObj.rectTransform.DOScaleX(0, time);
        yield return new WaitForSeconds(time);
        // Clearing the sprite leaves the image collapsed at zero X scale; a later ActionTransition
        // grows it back to 1.
        imageObj.sprite = null;
        yield return null;
    }
}

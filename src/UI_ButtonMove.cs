/*
 * Slides a UI element between two stored local positions with DOTween while fading its CanvasGroup
 * alpha. In play mode it makes sure a CanvasGroup exists and snaps the element to the inactive
 * position on Awake and on OnEnable. ActivateMove and DeactivateMove then tween it in or out.
 * Because it runs in edit mode, the two editor toggles let the element's current position be
 * captured as the active or inactive point.
 */
using DG.Tweening;
using UnityEngine;

[ExecuteInEditMode]
public class UI_ButtonMove : MonoBehaviour
{
    public GameManager gm;

    [SerializeField] private Vector3 inactivePos;
    [SerializeField] private Vector3 activePos;
    public Ease easeMode;
    public float alphaActivated = 1f;

    /// <summary>
    /// Passed to SetUpdate, so when true the tweens run on unscaled time and keep moving while the
    /// timescale is zero.
    /// </summary>
    public bool ignoreTimescale;

    [Header("Audio")]
    public AudioClip clip;
    public float vol = 0.2f;
    public float pitch = 1;
    public AudioClip clip2;
    public float vol2 = 0.2f;
    public float pitch2 = 1;

    [Header("Editor Controls")]
    public bool setPosToActive;
    public bool setPosToInactive;

    private RectTransform t;
    private CanvasGroup canvasGroup;
    bool activated = false;

    private void Awake()
    {
        t = GetComponent<RectTransform>();
        if (Application.IsPlaying(this))
        {
            canvasGroup = GetComponent<CanvasGroup>();
            if (!canvasGroup)
            {
                canvasGroup = gameObject.AddComponent<CanvasGroup>();
            }
            t.localPosition = inactivePos;
        }
    }

    private void OnEnable()
    {
        t = GetComponent<RectTransform>();
        if (Application.IsPlaying(this))
        {
            canvasGroup = GetComponent<CanvasGroup>();
            if (!canvasGroup)
            {
                canvasGroup = gameObject.AddComponent<CanvasGroup>();
            }
            t.localPosition = inactivePos;
        }
    }

    public void Update()
    {
        // One-shot toggles: each copies the current local position into its stored point and then
        // resets itself, acting like a button in the inspector.
        if (setPosToActive)
        {
            activePos = t.localPosition;
            setPosToActive = false;
        }
        if (setPosToInactive)
        {
            inactivePos = t.localPosition;
            setPosToInactive = false;
        }
    }

    public void ActivateMove(float time)
    {
        t.DOLocalMove(activePos, time).SetEase(easeMode).SetUpdate(ignoreTimescale);
        if (canvasGroup)
        {
            // Alpha is forced to 0 first, so the fade always starts from invisible, even if a
            // fade-out was still running.
            canvasGroup.alpha = 0;
            DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, alphaActivated, time).SetUpdate(ignoreTimescale);
        }

        activated = true;
    }

    public void DeactivateMove(float time)
    {
        t.DOLocalMove(inactivePos, time).SetEase(easeMode).SetUpdate(ignoreTimescale);
        if (canvasGroup)
        {
            canvasGroup.alpha = alphaActivated;
            // The fade-out takes half the move time, so the element is invisible before it reaches
            // the inactive position; for example, time 0.4 fades out in 0.2.
            DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, 0, time * 0.5f).SetUpdate(ignoreTimescale);
        }

        activated = false;
    }
}

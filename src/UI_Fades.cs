/*
 * Drives full-screen transitions: colour tweens on black, white and water overlay images, and tile
 * animations on one of two Animators chosen by the game manager's dark mode. ScreenFade kills the
 * overlay tweens and any pending reset, sets isFading, and schedules it to clear one second after
 * the fade time; each case then tweens its own overlay and resets the others. ScreenFadeTiled
 * plays a named animation directly and sets isFading without scheduling a reset.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public enum FadeType {
    BlackIn,
    BlackOut,
    WhiteIn,
    WhiteOut,
    TileIn,
    TileOut,
    WaterIn,
    WaterOut
}

public class UI_Fades : MonoBehaviour
{
    public RawImage blackFade;
    public RawImage whiteFade;
    public RawImage waterFade;

    public Animator tileFadeAnim;
    public Animator tileFadeDark;

    public bool isFading = false;

    GameManager gm;

    private void Start()
    {
        gm = GameManager.Instance;
    }

    public void ScreenFade(FadeType fadeType, float time)
    {
        // Killing by target stops unfinished tweens on these images, so a new fade does not
        // compete with an old one.
        DOTween.Kill(whiteFade);
        DOTween.Kill(blackFade);
        // An earlier fade's pending reset is killed too, so it can't clear isFading during this one.
        DOTween.Kill(this);
        isFading = true;
        // The extra second keeps isFading true past the tween; for example, time 0.5 clears it
        // after 1.5 seconds.
        DOVirtual.DelayedCall(time + 1, () =>
        {
            isFading = false;
        }).SetTarget(this);

        switch (fadeType)
        {
            case FadeType.BlackIn:
                Debug.Log("Fade IN Black");
                // Starts from the image's current colour, so an image that is already opaque black
                // simply stays black.
                blackFade.DOColor(Color.black, time);
                // The white overlay is cleared and the tile animator is set to its FadedOut state,
                // so only the black overlay covers the screen.
                whiteFade.color = new Color(0, 0, 0, 0);
                tileFadeAnim.Play("FadedOut");
                break;

            case FadeType.BlackOut:
                Debug.Log("Fade OUT Black");
                // Snapping to opaque black first makes the fade-out start from full cover even if
                // no fade-in came before it.
                blackFade.color = new Color(0, 0, 0, 1);
                blackFade.DOColor(new Color(0, 0, 0, 0), time);
                whiteFade.color = new Color(0, 0, 0, 0);
                tileFadeAnim.Play("FadedOut");
                break;

            case FadeType.WhiteIn:
                Debug.Log("Fade IN White");
                // In dark mode the white overlay is tweened to black instead, so the same image
                // serves both themes.
                if (!gm.darkMode)
                {
                    whiteFade.DOColor(Color.white, time);
                }
                else
                {
                    whiteFade.DOColor(Color.black, time);
                }    
                blackFade.color = new Color(0, 0, 0, 0);
                tileFadeAnim.Play("FadedOut");
                break;

            case FadeType.WhiteOut:
                Debug.Log("Fade OUT White");
                if (!gm.darkMode)
                {
                    whiteFade.DOColor(new Color(1, 1, 1, 0), time);
                }
                else
                {
                    whiteFade.DOColor(new Color(0, 0, 0, 0), time);
                }
                blackFade.color = new Color(0, 0, 0, 0);
                tileFadeAnim.Play("FadedOut");
                break;

            case FadeType.TileIn:

                // Here time sets the Animator speed, so a larger value plays the tiles faster,
                // unlike the colour cases where time is a duration.
                tileFadeAnim.speed = time;
                tileFadeDark.speed = time;

                if (!gm.darkMode)
                {
                    tileFadeAnim.Play("InCascadeAlternate");
                }
                else
                {
                    tileFadeDark.Play("InCascadeAlternate");
                }

                blackFade.color = new Color(0, 0, 0, 0);
                break;

            case FadeType.TileOut:
                tileFadeAnim.speed = time;
                tileFadeDark.speed = time;

                if (!gm.darkMode)
                {
                    tileFadeAnim.Play("OutScale");
                }
                else
                {
                    tileFadeDark.Play("OutScale");
                }

                blackFade.color = new Color(0, 0, 0, 0);
                break;

            case FadeType.WaterIn:
                Debug.Log("Fade IN Water");
                // Water fades change only alpha and keep the overlay's own tint; WaterIn stops at
                // half opacity.
                waterFade.DOColor(new Color(waterFade.color.r, waterFade.color.g, waterFade.color.b, 0.5f), time);
                break;

            case FadeType.WaterOut:
                Debug.Log("Fade OUT Water");
                waterFade.DOColor(new Color(waterFade.color.r, waterFade.color.g, waterFade.color.b, 0), time);
                break;
        }
    }

    public void ScreenFadeTiled(string animationName, float time)
    {
        isFading = true;

        if (!gm.darkMode)
        {
            tileFadeAnim.speed = time;
            tileFadeAnim.Play(animationName);
        }
        else
        {
            tileFadeDark.speed = time;
            tileFadeDark.Play(animationName);
        }
    }
}

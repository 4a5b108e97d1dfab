/*
 * Controls the tutorial overlay: it fades indexed CanvasGroups in and out with DOTween, fills the
 * main and shadow text from a TextScriptableObject, and shows at most one guide arrow.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.SceneManagement;

public class TutorialManager : MonoBehaviour
{
    GameManager gm;
    public TextMeshProUGUI tutorialText;
    public TextMeshProUGUI tutorialTextShadow;
    public GameObject textAdvance;
    public CanvasGroup[] uiCanvasGroups;
    public GameObject[] arrows;
    float alpha;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;
    }

    public void DisplayText(TextScriptableObject tex)
    {
        tutorialText.text = "";
        tutorialTextShadow.text = "";
        uiCanvasGroups[4].alpha = 0;

        // SetUpdate(true) makes the tween ignore Time.timeScale, so fades still run while the game
        // is paused; each fade lasts two seconds.
        DOTween.To(() => uiCanvasGroups[4].alpha, x => uiCanvasGroups[4].alpha = x, 1, 2)
            .SetUpdate(true);

        tutorialText.text = tex.TextMain;
        tutorialTextShadow.text = tex.TextShadow;
    }

    public void FadeInCanvasGroup(int index)
    {
        // Alpha is forced to the start value first, so the fade always runs its full range even if
        // the group was already visible.
        uiCanvasGroups[index].alpha = 0;
        DOTween.To(() => uiCanvasGroups[index].alpha, x => uiCanvasGroups[index].alpha = x, 1, 2)
            .SetUpdate(true);
    }

    public void FadeOutCanvasGroup(int index)
    {
        uiCanvasGroups[index].alpha = 1;
        DOTween.To(() => uiCanvasGroups[index].alpha, x => uiCanvasGroups[index].alpha = x, 0, 2)
            .SetUpdate(true);
    }

    public void SetUI(int i, float a)
    {
        
            uiCanvasGroups[i].alpha = a;
        
    }

    public void SetAllUI(float alphaVal)
    {
        foreach(CanvasGroup c in uiCanvasGroups)
        {
            c.alpha = alphaVal;
        }
    }

    public void ToggleFramesButton(bool b)
    {
        uiCanvasGroups[1].gameObject.SetActive(b);
    }

    public void ActivateAdvance(bool b)
    {
        textAdvance.gameObject.SetActive(b);
    }

    public void DisplayArrow(int i)
    {
        foreach(GameObject c in arrows)
        {
            c.SetActive(false);
        }

        // Ensure the index is within bounds
        if (i >= 0 && i < arrows.Length)
        {
            arrows[i].SetActive(true);
        }
    }
}

/*
 * Drives one entry in a scrolling achievement list. A caller sets the achievement, then tweens the
 * box toward a previous or next slot pose (position, scale and canvas alpha), and snaps it back to
 * the neutral pose with ResetToDefault. That reset also colours the marker green or red from the
 * saved earned flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Playables;
using FrostweepGames.Plugins.Modern_Message_Box;
using TMPro;
using InControl;
using UnityEngine.UI;
using DG.Tweening;


public class UI_AchievementBox : MonoBehaviour
{
    private GameManager gm;
    public TextMeshProUGUI nameText;
    public UnlockScriptableObject achievement;
    public Image unlockImage;

    public GameObject achievementBox;
    public CanvasGroup group;

    [Header("Movement")]
    public Vector3 defaultPos;
    public Vector3 defaultScale;

    /// <summary>
    /// Poses the box tweens toward when it scrolls away; the default fields are the neutral pose
    /// ResetToDefault snaps back to.
    /// </summary>
    public Vector3 defaultPrevPos;
    public Vector3 defaultPrevScale;

    public Vector3 defaultNextPos;
    public Vector3 defaultNextScale;

    /// <summary>
    /// Canvas group alphas for the neutral, previous and next slots.
    /// </summary>
    public float defaultAlpha;
    public float prevAlpha;
    public float nextAlpha;

    void Start()
    {
        gm = GameManager.Instance;
    }

    /// <summary>
    /// Only updates the label and reference; use ResetToNeutral when the pose and colour must also
    /// refresh.
    /// </summary>
    public void SetName(UnlockScriptableObject achievementSO)
    {
        nameText.text = achievementSO.AchievementName;
        achievement = achievementSO;
    }

    public void ResetToNeutral(UnlockScriptableObject achievementSO)
    {
        nameText.text = achievementSO.AchievementName;
        achievement = achievementSO;

        ResetToDefault();
    }

    public void DisableBox()
    {
        achievementBox.SetActive(false);
    }

    public void EnableBox()
    {
        achievementBox.SetActive(true);
    }

    /// <summary>
    /// Reads achievement.AchievementName, so the achievement must already be set through SetName or
    /// ResetToNeutral.
    /// </summary>
    public void ResetToDefault()
    {
        // Running moves or fades are killed first; otherwise they would keep animating and
        // overwrite the values snapped below.
        this.transform.DOKill();
        group.DOKill();
        this.transform.localPosition = defaultPos;
        this.transform.localScale = defaultScale;

        group.alpha = defaultAlpha;

        // Earned state is read from the game manager's save, where UnlockManager keeps it; a missing
        // key counts as not earned and shows red.
        if (ES3.Load<bool>(achievement.AchievementName, GameManager.Instance.saveName, false))
        {
            unlockImage.color = Color.green;
        } else
        {
            unlockImage.color = Color.red;
        }
    }

    /// <summary>
    /// Position and scale use DOTween's default ease while the fade is linear; all three run for
    /// the same time.
    /// </summary>
    public void MovePrevious(float time)
    {
        this.transform.DOLocalMove(defaultPrevPos, time);
        this.transform.DOScale(defaultPrevScale, time);
        group.DOFade(prevAlpha, time).SetEase(Ease.Linear);
    }

    public void MoveNext(float time)
    {
        this.transform.DOLocalMove(defaultNextPos, time);
        this.transform.DOScale(defaultNextScale, time);
        group.DOFade(nextAlpha, time).SetEase(Ease.Linear);
    }
}

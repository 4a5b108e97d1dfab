using UnityEngine;
using MyBox;
using TMPro;
using DG.Tweening;

public class UI_ResultsDisplay : MonoBehaviour
{
    private GameManager gm;

    private int laneScore;
    private bool gotStar;

    public float displayDelay = .5f;
    public float initialDelay = .5f;

    public UI_ButtonMove[] buttonList;

    [Header("Medals")]
    public GameObject medalBronze;
    public GameObject medalSilver;
    public GameObject medalGold;
    public GameObject medalStar;

    [Header("Stuff")]
    public UI_ButtonMove navButtons;

    public TextMeshProUGUI scoreBest;
    public TextMeshProUGUI scoreCurrent;

    public TextMeshProUGUI scoreBronze;
    public TextMeshProUGUI scoreSilver;
    public TextMeshProUGUI scoreGold;


    [Header("Audio")]
    public AudioClip appearClip;
    public float appearVol;
    public float appearPitch;

    public AudioClip prevClip;
    public float prevVol;
    public float prevPitch;

    public AudioClip curClip;
    public float curVol;
    public float curPitch;

    void Start()
    {
        gm = GameManager.Instance;

        DisplayData(gm.currentLane);

        gm.audioManager.PlayLocal(appearClip, appearVol, appearPitch);
    }
    
    private void OnEnable()
    {
        if (gm)
        {
            DisplayData(gm.currentLane);

            gm.audioManager.PlayLocal(appearClip, appearVol, appearPitch);
        }
    }

    public void CheckTrophies()
    {
        medalBronze.SetActive(false);
        medalSilver.SetActive(false);
        medalGold.SetActive(false);

        float d = 1;

        if (laneScore >= gm.currentLane.ScoreBronze)
        {
            DOVirtual.DelayedCall((initialDelay) + displayDelay, () => medalBronze.SetActive(true), true);
            d++;
        }

        if (laneScore >= gm.currentLane.ScoreSilver)
        {
            DOVirtual.DelayedCall((initialDelay) + displayDelay * d, delegate { medalSilver.SetActive(true); }, true);
            d++;
        }

        if (laneScore >= gm.currentLane.ScoreGold)
        {
            DOVirtual.DelayedCall((initialDelay) + displayDelay * d, delegate { medalGold.SetActive(true); }, true);
            d++;
        }
    }
    
    public void CheckTrophiesPost()
    {
        int score = gm.frameManager.finalScore;

        medalBronze.SetActive(false);
        medalSilver.SetActive(false);
        medalGold.SetActive(false);

        float d = 1;

        if (score >= gm.currentLane.ScoreBronze)
        {
            DOVirtual.DelayedCall(.25f, () => medalBronze.SetActive(true), true);
            d++;
        }

        if (score >= gm.currentLane.ScoreSilver)
        {
            DOVirtual.DelayedCall(.25f * d, delegate { medalSilver.SetActive(true); }, true);
            d++;
        }

        if (score >= gm.currentLane.ScoreGold)
        {
            DOVirtual.DelayedCall(.25f * d, delegate { medalGold.SetActive(true); }, true);
            d++;
        }

        if (gotStar)
        {
            DOVirtual.DelayedCall(.25f * d, delegate { medalStar.SetActive(true); }, true);
        }

        if (score == 180 && gm.CurrentGameType == GameType.BowlTen)
        {
            gm.unlockManager.AddToQueue("Perfect Game");
        }

        navButtons.gameObject.SetActive(true);
        navButtons.ActivateMove(0.5f);

#if !UNITY_WEBGL || UNITY_EDITOR
        gm.unlockManager.CheckMedalAchievements();
        gm.unlockManager.CheckStarAchievements();
#endif
    }

    public void ShowPrevScore()
    {
        scoreBest.color = new Color(scoreBest.color.r, scoreBest.color.g, scoreBest.color.b, 0);
        scoreBest.transform.localScale = new Vector3(5, 5, 5);
        scoreBest.transform.DOScale(Vector3.one, 0.5f);
        scoreBest.DOColor(new Color(scoreBest.color.r, scoreBest.color.g, scoreBest.color.b, 1), .5f);

        laneScore = ES3.Load(gm.currentLane.name + "_score", gm.saveName, 0);
        gotStar = ES3.Load(gm.currentLane.name + "_star", gm.saveName, false);
        scoreBest.text = laneScore.ToString();
        CheckTrophies();

        gm.audioManager.PlayLocal(prevClip, prevVol, prevPitch);
    }

    public void ShowCurrentScore()
    {
        scoreCurrent.color = new Color(scoreBest.color.r, scoreBest.color.g, scoreBest.color.b, 0);
        scoreCurrent.transform.localScale = new Vector3(5, 5, 5);
        scoreCurrent.transform.DOScale(Vector3.one, 0.5f);
        scoreCurrent.DOColor(new Color(scoreBest.color.r, scoreBest.color.g, scoreBest.color.b, 1), .5f);

        scoreCurrent.text = gm.frameManager.finalScore.ToString();

        

        gm.audioManager.PlayLocal(curClip, curVol, curPitch);
    }

    public void DisplayData(LaneDataScriptableObject laneData)
    {
        navButtons.gameObject.SetActive(false);

        medalBronze.SetActive(false);
        medalSilver.SetActive(false);
        medalGold.SetActive(false);
        medalStar.SetActive(false);

        scoreBest.text = "";
        scoreCurrent.text = "";

        scoreBronze.text = laneData.ScoreBronze.ToString();
        scoreSilver.text = laneData.ScoreSilver.ToString();
        scoreGold.text = laneData.ScoreGold.ToString();
    }

    public void DisplayRecordText()
    {
        if (gm.frameManager.finalScore > laneScore)
        {
            gm.uiMenuManager.frameResultsDisplay.DisplayNewRecord();
            gm.SaveCurrentScore();
        }
    }
    
    public void DeselectButtons()
    {
        foreach (UI_ButtonMove button in buttonList)
        {
            if (button)
            {
                button.DeactivateMove(1f);
            }
        }
    }
}

/*
 * Drives one world card. It shows the world's preview and name, and swaps in a locked image when
 * checkifLocked is set and the saved unlock flag is false. It also fills medal and star totals
 * read from the ES3 file named by GameManager.saveName. The totals are read once in Start and
 * again on each later enable, guarded by hasHadStart.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_WorldSelectButton : MonoBehaviour
{
    public WorldDataScriptableObject worldData;
    [SerializeField] RawImage previewImage;
    [SerializeField] Texture2D lockedImage;
    [SerializeField] UnlockScriptableObject unlockData;
    [SerializeField] TextMeshProUGUI text;
    [SerializeField] TextMeshProUGUI medalText;
    [SerializeField] TextMeshProUGUI starText;
    
    int medalCount;
    bool hasHadStart;
    public bool checkifLocked;
    public bool worldUnlocked;
    GameManager gm;

    private void Awake()
    {
        // Awake fills the card from worldData before any lock check; OnEnable may then replace the
        // card with the locked image.
        previewImage.texture = worldData.PreviewTexture;
        text.text = worldData.WorldName;
    }

    private void Start()
    {
        gm = GameManager.Instance;


        if (medalText)
        {
            GetMedalCount();
        }

        if (starText)
        {
            GetStarCount();
        }

        hasHadStart = true;
    }


    private void OnEnable()
    {
        // Set here as well because OnEnable runs before Start on first activation, and the lock
        // check reads gm.saveName.
        gm = GameManager.Instance;

        if (medalText && hasHadStart)
        {
            GetMedalCount();
        }

        if (starText && hasHadStart)
        {
            GetStarCount();
        }

        if (checkifLocked)
        {
            // The key is the unlock asset's AchievementName. A missing key loads as false, so the
            // card starts locked.
            worldUnlocked = ES3.Load<bool>(unlockData.AchievementName, gm.saveName, false);

            if(worldUnlocked)
            {
                previewImage.texture = worldData.PreviewTexture;
                text.text = worldData.WorldName;
                if (medalText) medalText.transform.parent.gameObject.SetActive(true);
                if (starText) starText.transform.parent.gameObject.SetActive(true);

            }
            else
            {
                previewImage.texture = lockedImage;
                text.text = "LOCKED";
                if (medalText) medalText.transform.parent.gameObject.SetActive(false); 
                if (starText) starText.transform.parent.gameObject.SetActive(false); 
            }
        }
        else
        {
            previewImage.texture = worldData.PreviewTexture;
            text.text = worldData.WorldName;
            if (medalText) medalText.transform.parent.gameObject.SetActive(true);
            if (starText) starText.transform.parent.gameObject.SetActive(true);
        }
    }

    public void SetWorld()
    {
        // Unlike UI_WorldDisplay.SetWorld, this applies the world with no unlock check and no menu
        // change.
        gm.currentWorld = worldData;

        gm.SetWorld();

        DOVirtual.DelayedCall(0.25f, () =>
        {
            gm.audioManager.PlayLocal(worldData.VoiceLine, 1f, 1f);
        });
    }



    void GetMedalCount()
    {
        int count = 0;
        int maxCount = 0;

        foreach(LaneDataScriptableObject lane in worldData.Lanes)
        {
            // Each lane offers three medals, and each threshold is tested separately. For example,
            // a score of 1200 with bronze 500, silver 1000 and gold 1500 earns two.
            maxCount += 3;

            int score = ES3.Load<int>(lane.name + "_score", gm.saveName, 0);

            if (score >= lane.ScoreBronze)
            {
                count++;
            }

            if (score >= lane.ScoreSilver)
            {
                count++;
            }

            if (score >= lane.ScoreGold)
            {
                count++;
            }

            
        }

        // Shown as earned over possible; for example, five medals across four lanes reads 5/12.
        medalText.text = count.ToString() + "/" + maxCount.ToString();
    }

    void GetStarCount()
    {
        int count = 0;
        int maxCount = 0;

        foreach (LaneDataScriptableObject lane in worldData.Lanes)
        {
            // One star per lane, read from the lane's "_star" flag, which defaults to false.
            maxCount++;

            if (ES3.Load<bool>(lane.name + "_star", gm.saveName, false))
            {
                count++;
            }


        }

        starText.text = count.ToString() + "/" + maxCount.ToString();
    }

}

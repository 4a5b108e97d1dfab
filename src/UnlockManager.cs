/*
 * Tracks achievements, lane medals, stars, cheat-code entry and numeric stats, and stores all of
 * them with ES3 under gm.saveName. CheckMedalAchievements and CheckStarAchievements add up saved
 * per-lane scores and star flags, then pass the achievement assets whose thresholds are met to
 * AddToQueue. AddToQueue records each achievement once, forwards it to Steam and appends it to
 * unlockQueue with unlockWaiting set. DisplayManagerNext then steps the display manager through
 * the queue and, once nothing is left, fades the screen and leaves the unlock menu. A rotating
 * letter wheel builds up to ten characters, which EnterCheat checks against cheatList. While
 * gm.cheatsActive is set, achievement unlocks, star saves and SaveStat/SaveStatOverride writes are
 * skipped.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using TMPro;
using DG.Tweening;
using MText;

using Random = UnityEngine.Random;
using Steamworks;
using UnityEngine.Networking;

public class UnlockManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in the inspector rather than from GameManager.Instance, so it must be wired up
    /// before Start runs or every method here fails on first use.
    /// </summary>
    [SerializeField] GameManager gm;
    public List<UnlockScriptableObject> unlockQueue;
    /// <summary>
    /// Set by AddToQueue when a new achievement is appended; cleared by DisplayManagerNext once the
    /// display manager reports nothing further to show.
    /// </summary>
    public bool unlockWaiting;

    //MEDALS
    public List<UnlockScriptableObject> achievementList;

    public UnlockDisplayManager displayManager;

    public UI_Submenu unlockMenu;
    public UnityEngine.UI.Button unlockButton;
    public TextMeshProUGUI unlockText;


    [Space][Header("Cheats")]
    public GameObject textWheel;
    public Modular3DText cheatText3D;
    public GameObject cheatUnlockedText;
    /// <summary>
    /// Added to or subtracted from currentWheelRot on each wheel step, so one increment should turn
    /// the wheel by exactly one letter.
    /// </summary>
    public Vector3 wheelIncrement;
    /// <summary>
    /// Index into alphabet/alphaChar, kept within 0..25 by the wrap checks in TextNext and
    /// TextPrevious.
    /// </summary>
    [SerializeField]int wheelIndex;
    /// <summary>
    /// Uppercased in Start so that EnterCheat, which also uppercases the typed text, matches
    /// regardless of case.
    /// </summary>
    public string[] cheatList;
    public AudioClip cheatCorrect;
    public float cheatCorrectVol;
    public float cheatCorrectPitch;
    public AudioClip cheatWrong;
    public float cheatWrongVol;
    public float cheatWrongPitch;
    char[] alphaChar;

    [Header("Stats")]
    public string[] statList;


    void Start()
    {
        CheckAchievements();

        // The alphabet field initializer has already run by this point, so alphaChar always holds
        // the 26 letters; GetAlphabetCharacter depends on this happening before any wheel input.
        alphaChar = alphabet.ToCharArray();

        for (int i = 0; i < cheatList.Length; ++i)
            cheatList[i] = cheatList[i].ToUpper();
    }


    void Update()
    {
    }

    void CheckAchievements()
    {
        foreach (var data in achievementList)
        {
            bool unlocked = ES3.Load<bool>(data.AchievementName, gm.saveName, false);
        }
    }


    #region ACHIEVEMENTS
    /// <summary>
    /// Unlocks an achievement only on its first successful call: a null asset or active cheats stop
    /// it early, and a saved true flag sends it to the already-unlocked branch.
    /// </summary>
    public void AddToQueue(UnlockScriptableObject data)
    {

        // FindAchievement returns null for unknown names, and several callers pass its result
        // straight in, so this check is what keeps a misspelled name from throwing.
        if (data == null)
        {
            Debug.Log("Unlock is Null");
            return;
        }

        // Returns before the saved flag is read, so nothing is saved, sent to Steam or queued
        // while cheats are on.
        if (gm.cheatsActive)
        {
            Debug.Log("Achievements Disabled Cheats Active");
            return;
        }

        // The key is the achievement's AchievementName within the gm.saveName file; a key that was
        // never saved reads as false.
        var unlocked = ES3.Load<bool>(data.AchievementName, gm.saveName, false);

        if (unlocked == false)
        {
            Debug.Log("Achievement Unlocked: " + data.AchievementName);

            // Steam receives the asset's Unity object name (data.name), not AchievementName, so
            // the asset's object name is what has to match the Steam achievement ID.
            UnlockSteamAchievement(data.name); //SteamID

            // The flag is saved before the entry is queued, so later progress checks that meet the
            // same threshold land in the already-unlocked branch and never queue it twice.
            ES3.Save<bool>(data.AchievementName, true, gm.saveName);
            unlockQueue.Add(data);
            unlockWaiting = true;
        }
        else
        {
            Debug.Log("Achievement Already Unlocked: " + data.AchievementName);
        }
    }

    /// <summary>
    /// Lookup-by-name variant: the asset found by FindAchievement goes through the asset overload.
    /// </summary>
    public void AddToQueue(string unlockName)
    {
        // An unknown name reaches the asset overload as null and is logged there.
        AddToQueue(FindAchievement(unlockName));
    }

    public void DisplayManagerNext()
    {
        // DisplayNext returns true when it has shown another entry, and false when there is
        // nothing left to show.
        bool result = displayManager.DisplayNext();

        if (result)
        {
            // The button is hidden for one second and then re-enabled through a DOTween delayed
            // call before the next entry can be requested.
            unlockButton.gameObject.SetActive(false);
            DOVirtual.DelayedCall(1f, () =>
            {
                unlockButton.gameObject.SetActive(true);
            });

            return;
        }

        // Closing sequence in time order: BlackIn fade starts at once (line below), the menu
        // returns at 1 s, then the BlackOut fade starts at 2.5 s.
        DOVirtual.DelayedCall(1f, () =>
        {
            unlockMenu.ReturnToPreviousMenu();

        });
        DOVirtual.DelayedCall(2.5f, () =>
        {
            gm.fadeManager.ScreenFade(FadeType.BlackOut, 1f);
        });


        gm.fadeManager.ScreenFade(FadeType.BlackIn, 1f);

        // Cleared right away, before the delayed menu return and fade have run.
        unlockWaiting = false;

    }



    #endregion

    # region CHEATS
    public void SetUnlockText(string text)
    {
        unlockText.text = text;
        unlockText.gameObject.SetActive(true);
        // The text object must carry a PlayMakerFSM component, or GetComponent returns null and
        // SendEvent throws.
        unlockText.gameObject.GetComponent<PlayMakerFSM>().SendEvent("_EXT01");
    }

    public void EnterCheat()
    {
        // The typed text is uppercased to match the cheatList entries that were uppercased in
        // Start.
        string text = cheatText3D.Text.ToUpper();

        bool correctCode = false;

        foreach (string cheat in cheatList)
        {
            // Substring match: with a cheat "ABC", typing "XXABCY" also counts as correct. Every
            // cheat is checked, with no early exit.
            if (text.Contains(cheat))
            {
                correctCode = true;
            }
        }

        if (correctCode == false)
        {
            gm.audioManager.PlayLocal(cheatWrong, cheatWrongVol, cheatWrongPitch);
            return;
        }

        // Only the confirmation text and the correct sound follow; this method does not set
        // gm.cheatsActive.
        cheatUnlockedText.SetActive(true);

        gm.audioManager.PlayLocal(cheatCorrect, cheatCorrectVol, cheatCorrectPitch);

    }


    /// <summary>
    /// Each asset still goes through AddToQueue, so an active-cheats state blocks all of them and
    /// already-saved ones are skipped.
    /// </summary>
    public void UnlockAll()
    {
        foreach (var data in achievementList)
        {
            AddToQueue(data);
        }
    }



    #endregion

    #region TEXT WHEEL/PARTS
    /// <summary>
    /// This start rotation must equal resetRot in ResetAllText, or the wheel angle and wheelIndex
    /// drift apart after a reset.
    /// </summary>
    Vector3 currentWheelRot = new Vector3(0,6.923f,0); //start rot

    /// <summary>
    /// The rotation keeps growing by wheelIncrement with no wrap, while the index wraps. For
    /// example, from index 25 (Z) the next step gives index 0 (A) and the wheel turns one more
    /// increment onward.
    /// </summary>
    public void TextNext()
    {
        currentWheelRot += wheelIncrement;

        textWheel.transform.DOLocalRotate(currentWheelRot, 0.4f).SetEase(Ease.OutBack);

        wheelIndex++;

        if (wheelIndex > alphabet.Length - 1) {
            wheelIndex = 0;
        }
    }
    /// <summary>
    /// Mirror of TextNext: from index 0 (A) this wraps to 25 (Z) while the wheel turns one
    /// increment back.
    /// </summary>
    public void TextPrevious()
    {
        currentWheelRot -= wheelIncrement;
        textWheel.transform.DOLocalRotate(currentWheelRot, 0.4f).SetEase(Ease.OutBack);

        wheelIndex--;

        if (wheelIndex < 0) {
            wheelIndex = alphabet.Length - 1;
        }
    }

    public void TextEnterCharacter()
    {
        // Typed text is capped at 10 characters; extra presses do nothing.
        if (cheatText3D.Text.Length >= 10) {return;}

        cheatText3D.Text +=  GetAlphabetCharacter();
    }

    char GetAlphabetCharacter()
    {
        return alphaChar[wheelIndex];
    }


    /// <summary>
    /// Its length, 26, sets the wrap bounds for wheelIndex, and Start copies it into alphaChar.
    /// </summary>
    string alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

    /// <summary>
    /// Puts the index and the rotation back to their shared start state; the tween is shorter (0.25
    /// s) than a normal step.
    /// </summary>
    public void ResetAllText()
    {
        wheelIndex = 0;
        var resetRot = new Vector3(0,6.923f,0);
        textWheel.transform.DOLocalRotate(resetRot, 0.25f);
        currentWheelRot = resetRot;

        cheatText3D.Text = "";

    }
    #endregion

    #region LANE.SCORES
    public void SaveStar()
    {
        if (gm.cheatsActive)
            return;

        // Key is the lane's object name plus "_star"; CheckStarAchievements reads the same key to
        // count stars.
        ES3.Save<bool>(gm.currentLane.name + "_star", true, gm.saveName);
    }
    #endregion

    #region MEDALS

    /// <summary>
    /// For each world, counts medals across its lanes from the saved "_score" values and checks
    /// per-world medal achievements. Real and demo builds use different achievement names. It then
    /// checks overall medal-count achievements and writes the grand total to "s_Medals". That write
    /// goes straight to ES3, outside SaveStatOverride's statList and cheat checks.
    /// </summary>
    public void CheckMedalAchievements()
    {
        int medalsTotal = 0;
        //Loop thru all saved data, count up unlocked medals
        foreach (var world in gm.worldList)
        {
            int total = 0;
            int thisMaxTotal = 0;

            foreach (var lane in world.Lanes)
            {
                // Each lane can earn at most three medals, so a world with 5 lanes has
                // thisMaxTotal 15.
                thisMaxTotal += 3;

                // A lane with no saved score counts as 0 and so earns no medal unless a threshold
                // is 0 or below.
                int score = ES3.Load<int>(lane.name + "_score", gm.saveName, 0);

                // The three checks are independent: a score that meets bronze and silver but not
                // gold adds 2.
                if (score >= lane.ScoreBronze)
                {
                    total += 1;
                }
                if (score >= lane.ScoreSilver)
                {
                    total += 1;
                }
                if (score >= lane.ScoreGold)
                {
                    total += 1;
                }
            }

            medalsTotal += total;

            //EQUAL STRINGS IN C# JUST WORKS, ZA HANDO MO!

            if (!gm.isDemo) //NOT DEMO
            {
                
                // A fully medaled Tutorial or a fully medaled Bowlour each trigger the same
                // achievement; AddToQueue makes sure it is queued only once.
                if (world.WorldName == "Tutorial" || world.WorldName == "Bowlour")
                {
                    if (total == thisMaxTotal)
                    {
                        var foundUnlock = FindAchievement("Bowlour Medals");

                        if (foundUnlock != null)
                            AddToQueue(foundUnlock);

                    }
                }

                if (world.WorldName == "Bowlour 100 Pin" && total == thisMaxTotal)
                {
                    var foundUnlock = FindAchievement("Bowlour Medals (100 Pin)");

                    if (foundUnlock != null)
                        AddToQueue(foundUnlock);
                }
                
                if (world.WorldName == "Bowlour 3 Pin" && total == thisMaxTotal)
                {
                    var foundUnlock = FindAchievement("Bowlour Medals (3 Pin)");

                    if (foundUnlock != null)
                        AddToQueue(foundUnlock);
                }

                if (world.WorldName == "Palmoreus" && total >= 15)
                {
                    var foundUnlock = FindAchievement("Palmoreus Medals I");

                    if (foundUnlock != null)
                        AddToQueue(foundUnlock);

                    if (total >= 30)
                    {
                        foundUnlock = FindAchievement("Palmoreus Medals II");

                        if (foundUnlock != null)
                            AddToQueue(foundUnlock);

                        if (total >= 45)
                        {
                            foundUnlock = FindAchievement("Palmoreus Medals III");

                            if (foundUnlock != null)
                                AddToQueue(foundUnlock);
                        }
                    }
                }
                if (world.WorldName == "Viridis" && total >= 15)
                {
                    var foundUnlock = FindAchievement("Viridis Medals I");

                    if (foundUnlock != null)
                        AddToQueue(foundUnlock);

                    if (total >= 30)
                    {
                        foundUnlock = FindAchievement("Viridis Medals II");

                        if (foundUnlock != null)
                            AddToQueue(foundUnlock);

                        if (total >= 45)
                        {
                            foundUnlock = FindAchievement("Viridis Medals III");

                            if (foundUnlock != null)
                                AddToQueue(foundUnlock);

                        }
                    }
                }

                if (world.WorldName == "Kylon 2" && total >= 15)
                {
                    var foundUnlock = FindAchievement("Kylon 2 Medals I");

                    if (foundUnlock != null)
                        AddToQueue(foundUnlock);

                    if (total >= 30)
                    {
                        foundUnlock = FindAchievement("Kylon 2 Medals II");

                        if (foundUnlock != null)
                            AddToQueue(foundUnlock);

                        if (total >= 45)
                        {
                            foundUnlock = FindAchievement("Kylon 2 Medals III");

                            if (foundUnlock != null)
                                AddToQueue(foundUnlock);

                        }
                    }
                }

            } else //IS DEMO
            {
                // The demo branch uses "DEMO"-prefixed achievement names and checks only Tutorial,
                // Palmoreus, Viridis and Kylon 2.
                if (world.WorldName == "Tutorial" && total == thisMaxTotal)
                {
                    var foundUnlock = FindAchievement("DEMO Tutorial Medals");

                    if (foundUnlock != null)
                        AddToQueue(foundUnlock);

                }

                //DEMO
                if (world.WorldName == "Palmoreus" &&  total >= 15)
                {
                    var foundUnlock = FindAchievement("DEMO Palmoreus Medals I");

                    if (foundUnlock != null)
                        AddToQueue(foundUnlock);

                    if(total >= 30)
                    {
                        foundUnlock = FindAchievement("DEMO Palmoreus Medals II");

                        if (foundUnlock != null)
                            AddToQueue(foundUnlock);

                        if(total >= 45)
                        {
                            foundUnlock = FindAchievement("DEMO Palmoreus Medals III");

                            if (foundUnlock != null)
                                AddToQueue(foundUnlock);
                        }
                    }
                }
                if (world.WorldName == "Viridis" && total >= 15)
                {
                    var foundUnlock = FindAchievement("DEMO Viridis Medals I");

                    if (foundUnlock != null)
                        AddToQueue(foundUnlock);

                    if (total >= 30)
                    {
                        foundUnlock = FindAchievement("DEMO Viridis Medals II");

                        if (foundUnlock != null)
                            AddToQueue(foundUnlock);

                        if (total >= 45)
                        {
                            foundUnlock = FindAchievement("DEMO Viridis Medals III");

                            if (foundUnlock != null)
                                AddToQueue(foundUnlock);

                        }
                    }
                }
                if (world.WorldName == "Kylon 2" && total >= 15)
                {
                    var foundUnlock = FindAchievement("DEMO Kylon 2 Medals I");

                    if (foundUnlock != null)
                        AddToQueue(foundUnlock);

                    if (total >= 30)
                    {
                        foundUnlock = FindAchievement("DEMO Kylon 2 Medals II");

                        if (foundUnlock != null)
                            AddToQueue(foundUnlock);

                        if (total >= 45)
                        {
                            foundUnlock = FindAchievement("DEMO Kylon 2 Medals III");

                            if (foundUnlock != null)
                                AddToQueue(foundUnlock);

                        }
                    }
                }
            }
        }

        // Totals across all worlds. FindAchievement's result is passed without a null check here
        // because AddToQueue handles null itself.
        if (medalsTotal >= 10)
        {
            AddToQueue(FindAchievement("Unlock Viridis"));

        }
        if (medalsTotal >= 20)
        {
            AddToQueue(FindAchievement("20 Medals"));

        }
        if (medalsTotal >= 30)
        {
            AddToQueue(FindAchievement("Unlock Kylon 2"));
        }

        if (medalsTotal >= 40)
        {
            AddToQueue(FindAchievement("40 Medals"));
        }
        if (medalsTotal >= 60)
        {
            AddToQueue(FindAchievement("60 Medals"));

        }
        if (medalsTotal >= 80)
        {
            AddToQueue(FindAchievement("80 Medals"));

        }
        if (medalsTotal >= 100)
        {
            AddToQueue(FindAchievement("100 Medals"));

        }

        if (medalsTotal >= 120)
        {
            AddToQueue(FindAchievement("120 Medals"));

        }
        if (medalsTotal >= 140)
        {
            AddToQueue(FindAchievement("140 Medals"));

        }


        //Save Max Medal Stat
        ES3.Save<int>("s_Medals", medalsTotal, gm.saveName);

    }



    #endregion

    #region STARS
    /// <summary>
    /// Same structure as the medal check, but with one star per lane and no demo branch. In a demo
    /// build only the overall star thresholds below are evaluated.
    /// </summary>
    public void CheckStarAchievements()
    {
        Debug.Log("Checking Stars");

        int maxStars = 0;
        int totalStars = 0;

        //Loop thru all saved data, count up unlocked stars
        foreach (var world in gm.worldList)
        {
            int total = 0;
            int thisMaxTotal = 0;

            foreach (var lane in world.Lanes)
            {
                // Each lane adds one possible star; the saved "_star" flag written by SaveStar
                // decides whether it counts.
                thisMaxTotal++;
                if (ES3.Load<bool>(lane.name + "_star", gm.saveName, false))
                    total += 1;
                
                

            }

            maxStars += thisMaxTotal;
            totalStars += total;

            if (!gm.isDemo) //NOT DEMO
            {
                // A single star anywhere in Bowlour is enough for this achievement.
                if (world.WorldName == "Bowlour")
                {
                    if (total >= 1)
                    {
                        var foundUnlock = FindAchievement("Bowlour Star");

                        if (foundUnlock != null)
                            AddToQueue(foundUnlock);

                    }
                }

                if (world.WorldName == "Palmoreus" && total >= 5)
                {
                    var foundUnlock = FindAchievement("Palmoreus 5 Star");
                    
                    if (foundUnlock != null)
                        AddToQueue(foundUnlock);
                        
                    if (total >=10)
                    {
                        foundUnlock = FindAchievement("Palmoreus 10 Star");

                        if (foundUnlock != null)
                            AddToQueue(foundUnlock);

                        if (total >= 15)
                        {
                            foundUnlock = FindAchievement("Palmoreus 15 Star");

                            if (foundUnlock != null)
                                AddToQueue(foundUnlock);

                        }
                    }
                }
                if (world.WorldName == "Viridis" && total >= 5)
                {
                    var foundUnlock = FindAchievement("Viridis 5 Star");

                    if (foundUnlock != null)
                        AddToQueue(foundUnlock);

                    if (total >=10)
                    {
                        foundUnlock = FindAchievement("Viridis 10 Star");

                        if (foundUnlock != null)
                            AddToQueue(foundUnlock);

                        if (total >= 15)
                        {
                            foundUnlock = FindAchievement("Viridis 15 Star");

                            if (foundUnlock != null)
                                AddToQueue(foundUnlock);

                        }
                    }
                }

                if (world.WorldName == "Kylon 2" && total >= 5)
                {
                    var foundUnlock = FindAchievement("Kylon 2 5 Star");

                    if (foundUnlock != null)
                        AddToQueue(foundUnlock);

                    if (total >=10)
                    {
                        foundUnlock = FindAchievement("Kylon 2 10 Star");

                        if (foundUnlock != null)
                            AddToQueue(foundUnlock);

                        if (total >= 15)
                        {
                            foundUnlock = FindAchievement("Kylon 2 15 Star");

                            if (foundUnlock != null)
                                AddToQueue(foundUnlock);

                        }
                    }
                }

            }
        }

        Debug.Log("Stars " + totalStars + "/" + maxStars);

        // Cumulative thresholds: 17 stars queues 5, 10 and 15 Stars.
        if (totalStars >= 5)
        {
            AddToQueue(FindAchievement("5 Stars"));

        }
        if (totalStars >= 10)
        {
            AddToQueue(FindAchievement("10 Stars"));

        }
        if (totalStars >= 15)
        {
            AddToQueue(FindAchievement("15 Stars"));
        }

        //2
        if (totalStars >= 20)
        {
            AddToQueue(FindAchievement("20 Stars"));
        }
        if (totalStars >= 25)
        {
            AddToQueue(FindAchievement("25 Stars"));
        }
        if (totalStars >= 30)
        {
            AddToQueue(FindAchievement("30 Stars"));
        }

        //3
        if (totalStars >= 35)
        {
            AddToQueue(FindAchievement("35 Stars"));
        }
        if (totalStars >= 40)
        {
            AddToQueue(FindAchievement("40 Stars"));
        }
        if (totalStars >= 45)
        {
            AddToQueue(FindAchievement("45 Stars"));
        }


        // Stored only if "s_Stars" appears in statList and cheats are off.
        SaveStatOverride("s_Stars", totalStars);
    }

   

    #endregion

    #region MEDAL CHECKING
    /// <summary>
    /// Linear search comparing AchievementName. The first match is returned; with no match it logs
    /// the name and returns null.
    /// </summary>
    public UnlockScriptableObject FindAchievement(string name)
    {
        foreach (var medal in achievementList)
        {
            if(medal.AchievementName == name)
                return medal;
        }

        Debug.Log("No Achievement with name: " + name);
        return null;
    }

    /// <summary>
    /// Writes each lane's score as exactly the chosen threshold, which meets the &gt;= checks in
    /// CheckMedalAchievements. Only the exact lowercase strings "bronze", "silver" and "gold" write
    /// anything.
    /// </summary>
    public void SetWorldMedalsCHEAT(string worldName, string level)
    {
        foreach (var world in gm.worldList)
        {            
            if(world.WorldName == worldName)
            {
                if(level == "bronze")
                {
                    foreach (var lane in world.Lanes)
                    {
                        ES3.Save<int>(lane.name + "_score", lane.ScoreBronze, gm.saveName);
                    }
                }
                
                if(level == "silver")
                {
                    foreach (var lane in world.Lanes)
                    {
                        ES3.Save<int>(lane.name + "_score", lane.ScoreSilver, gm.saveName);
                    }
                }

                if(level == "gold")
                {
                    foreach (var lane in world.Lanes)
                    {
                        ES3.Save<int>(lane.name + "_score", lane.ScoreGold, gm.saveName);
                    }
                }
            }
        }
    }


    #endregion


#region STATS

    /// <summary>
    /// Adds statValue to the stored value; for example, a saved 120 with statValue 5 becomes 125.
    /// Names missing from statList are logged and ignored.
    /// </summary>
    public void SaveStat(string statName, int statValue)
    {
        if (gm.cheatsActive) {
            Debug.Log("Cheats Active, Stats not Saved");
            return;
        }

        bool statFound = false;

        foreach (var stat in statList)
        {
            if (statName == stat)
            statFound = true;
        }


        if (statFound) {

            int currentStat = ES3.Load<int>(statName, gm.saveName,0);
            currentStat += statValue;
            ES3.Save<int>(statName ,currentStat, gm.saveName);
        } else {
            Debug.Log("No Stat with name " + statName + " exists!");
        }
    }

    /// <summary>
    /// Replaces the stored value instead of adding to it, with the same cheat and statList guards
    /// as SaveStat.
    /// </summary>
    public void SaveStatOverride(string statName, int statValue)
    {
        if (gm.cheatsActive) {
            Debug.Log("Cheats Active, Stats not Saved");
            return;
        }

        bool statFound = false;

        foreach (var stat in statList)
        {
            if (statName == stat)
            statFound = true;
        }


        if (statFound) {
            ES3.Save<int>(statName ,statValue, gm.saveName);
        } else {
            Debug.Log("No Stat with name " + statName + " exists!");
        }
    }

    /// <summary>
    /// Returns -1 for a name missing from statList, and 0 for a listed stat that has never been
    /// saved.
    /// </summary>
    public int LoadStat(string statName)
    {
        bool statFound = false;

        foreach (var stat in statList)
        {
            if (statName == stat)
            statFound = true;
        }

        if (statFound) {
            return ES3.Load<int>(statName, gm.saveName, 0);
        }

        return -1;
    }

    /// <summary>
    /// Writes 0 to every listed stat, with no cheat check.
    /// </summary>
    public void ResetStats()
    {
        foreach (var stat in statList)
        {
            ES3.Save<int>(stat, 0, gm.saveName);
        }
    }


#endregion

#region STEAM API ------------------------------------------------------- 

    /// <summary>
    /// Does nothing but log unless gm.steamEnabled is set and the SteamManager has initialized.
    /// </summary>
    public void UnlockSteamAchievement(string achievementID)
    {
        if (gm.steamEnabled) {

            if (!SteamManager.Initialized) {

                Debug.Log("No Steam Manager Found, Loser...");
                return;
            }
            
           bool achieved = false;
           // Reads Steam's current state for the ID so that an achievement already unlocked there
           // is not set again.
           SteamUserStats.GetAchievement(achievementID, out achieved);
           
            if (achieved == false)
            {
                 SteamUserStats.SetAchievement(achievementID);
                // StoreStats uploads the change just made by SetAchievement.
                SteamUserStats.StoreStats();
                Debug.Log("Unlocked Steam Achievement: " + achievementID);
            } else {
                Debug.Log("Achievement "+ achievementID + " already unlocked or does not exist");
            }
        } else {
            Debug.Log("Steam is disabled on Game Manager, Dummy...");      
        }

    }



#endregion



#region CUSTOM ACHIEVEMENTS 

    public void CheckPinsKnocked()
    {
        // Reads the third entry of statList, so this depends on the order of statList in the
        // inspector.
        int knocked = ES3.Load<int>(gm.unlockManager.statList[2], gm.saveName, 0);

        if (knocked >= 500)
        {
            AddToQueue(FindAchievement("500 Pins")); 
            // 1000 Pins is checked only inside the 500 branch, which it always passes, so both are
            // queued at 1000 or more.
            if (knocked >= 1000)
                AddToQueue(FindAchievement("1000 Pins"));
        }
        
    }

#endregion

}

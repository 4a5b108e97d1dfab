/*
 * Browses the achievement list as a column of slot boxes around currentIndex, with an info panel
 * that shows whether the selected achievement is unlocked and what it unlocks. YUp and YDown step
 * the index, slide the boxes one place, play a pitched click and start a cooldown that blocks
 * further steps. After moveTime the boxes and panel are rebuilt for the new index. Viewing an
 * unlocked entry also writes a save flag for each of its skin unlocks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;
using MyBox;

public class UI_UnlockList : MonoBehaviour
{
    /// <summary>
    /// Index of the selected achievement in unlockManager.achievementList; the step methods keep it
    /// within 0 to Count-1.
    /// </summary>
    public int currentIndex;
    private GameManager gm;
    public List<UI_AchievementBox> slots;

    public GameObject[] unlockImages;
    public UI_ButtonMove unlockImageButtonMove;
    public TextMeshProUGUI unlockText;

    public float moveTime = .2f;
    public float infoMoveTime = .4f;
    public float maxVariationTime = .05f;
    public float coolDownTime = .25f;

    /// <summary>
    /// Set for coolDownTime seconds after each step, and input is ignored while it is true.
    /// </summary>
    private bool onCooldown;
    
    [Header("SFX")]
    public AudioClip switchClip;
    public float vol;
    public float pitchUp;
    public float pitchDown;

    private void Start()
    {
        gm = GameManager.Instance;
        SetSlots(currentIndex);
    }

    void Update()
    {
        if (gm.characterActions.YUp.WasPressed && !onCooldown)
        {
            DecrementSlots();
            unlockImageButtonMove.DeactivateMove(moveTime);
            // The rebuild waits until the info panel has slid out and reads currentIndex when it
            // runs, so it uses the index after the step.
            DOVirtual.DelayedCall(moveTime, () => 
            {
                SetSlots(currentIndex);
            }, true);
        }

        if (gm.characterActions.YDown.WasPressed && !onCooldown)
        {
            IncrementSlots();
            unlockImageButtonMove.DeactivateMove(moveTime);
            DOVirtual.DelayedCall(moveTime, () =>
            {
                SetSlots(currentIndex);
            }, true);
        }
    }

    private void OnEnable()
    {
        if (gm == null)
        {
            gm = GameManager.Instance;
        }      
        // A cooldown cut short by a disable ends here, as its coroutine was stopped.
        onCooldown = false;
        SetSlots(currentIndex);
    }

    private void SetSlots(int index)
    {
        // Slot j shows achievement index-3+j, so the fourth slot holds the selection. With index
        // 1, slots 0 and 1 are hidden, slot 2 shows achievement 0 and slot 3 shows achievement 1.
        int i = index - 3;

        for (int j = 0; j < slots.Count; j++)
        {
            // Positions before the start or past the end of the list leave their slot hidden.
            if (i < 0 || i >= gm.unlockManager.achievementList.Count)
            {
                slots[j].DisableBox();
            }
            else
            {
                slots[j].EnableBox();
                slots[j].ResetToNeutral(gm.unlockManager.achievementList[i]);
            }

            i++;
        }

        SetUnlockData(index);
    }

    public void DecrementSlots()
    {
        currentIndex--;

        // The boxes animate only when the step stays in range. At the top the index is put back to
        // 0 without moving them, though the cooldown and sound still run.
        if (currentIndex >= 0)
        {
            foreach (UI_AchievementBox slot in slots)
            {
                float moveTime = UnityEngine.Random.Range(-maxVariationTime, maxVariationTime) + this.moveTime;
                slot.MoveNext(moveTime);
            }
        }
        else
        {
            currentIndex = 0;
        }
        
        StartCoroutine(CoolDown(coolDownTime));
        gm.audioManager.PlayLocal(switchClip, vol, pitchDown);
    }

    public void IncrementSlots()
    {
        currentIndex++;

        // Past the end the index is held at the last achievement, with no box movement.
        if (currentIndex < gm.unlockManager.achievementList.Count)
        {
            foreach (UI_AchievementBox slot in slots)
            {
                float moveTime = UnityEngine.Random.Range(-maxVariationTime, maxVariationTime) + this.moveTime;

                slot.MovePrevious(moveTime);
            }
        }
        else
        {
            currentIndex = gm.unlockManager.achievementList.Count - 1;
        }

        StartCoroutine(CoolDown(coolDownTime));
        gm.audioManager.PlayLocal(switchClip, vol, pitchUp);
    }

    IEnumerator CoolDown(float time)
    {
        onCooldown = true;
        yield return new WaitForSeconds(time);
        onCooldown = false;
    }

    void SetUnlockData(int index)
    {
        // Star and medal achievement checks run on every view, before the unlock flag is loaded.
        gm.unlockManager.CheckStarAchievements();
        gm.unlockManager.CheckMedalAchievements();

        // Treated as locked when nothing is saved under the achievement's name.
        bool unlocked = ES3.Load(gm.unlockManager.achievementList[index].AchievementName, gm.saveName, false);
            
        unlockImageButtonMove.ActivateMove(moveTime);

        UnlockScriptableObject data = gm.unlockManager.achievementList[currentIndex];
            
        if (unlocked)
        {
            gm.unlockManager.UnlockSteamAchievement(data.name);
         
            unlockImages[0].SetActive(true);
            unlockImages[1].SetActive(false);

            string skinText = "";
            foreach (SkinScriptableObject skin in data.SkinUnlocks)
            {
                // Each skin is listed on its own indented line, using the TextMeshPro br tag,
                // under NameOverride when one is set and otherwise under its asset name.
                if (skin.NameOverride == "")
                {
                    skinText += "<br>\t" + skin.name;
                }
                else
                {
                    skinText += "<br>\t" + skin.NameOverride;
                }
                // The unlock flag is keyed by the skin's asset name even when an override name is
                // shown.
                ES3.Save("SkinUnlocked_" + skin.name, true, gm.saveName);
            }

            string worldText = "";
            foreach (WorldDataScriptableObject world in data.WorldUnlocks)
            {
                worldText += "<br>\t" + world.WorldName;
            }

            string totalText = "";
            // With both kinds the panel reads SKINS then WORLD; with neither it reads None.
            if (skinText != "" && worldText != "")
            {
                totalText = "SKINS" + skinText + "<br>WORLD" + worldText;
            }
            else if (skinText == "" && worldText != "")
            {
                totalText = "WORLD" + worldText;
            }
            else if (worldText == "" && skinText != "")
            {
                totalText = "SKINS" + skinText;
            }
            else
            {
                totalText = "None";
            }
            unlockText.text = totalText;
        }
        else
        {
            // A locked entry shows the second image and no unlock text.
            unlockImages[0].SetActive(false);
            unlockImages[1].SetActive(true);

            unlockText.text = "";
        }
    }
}

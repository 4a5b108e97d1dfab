/*
 * Tracks which ball skins are unlocked, lets the player cycle through or pick one, and saves the
 * choice with ES3 under gm.saveName. LoadSkins rebuilds skins from allSkins using the saved unlock
 * flags. LoadInitial then maps the saved skin name back to an index, applies that skin to
 * gm.defaultSkin and remembers it for SetSkinInitial. Every selection change relaunches the
 * preview ball and goes through SetName, which updates the label and saves the name.
 */
using DG.Tweening;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BallSelect : MonoBehaviour
{
    public GameManager gm;
    public List<SkinScriptableObject> skins;
    public List<SkinScriptableObject> allSkins;
    /// <summary>
    /// Index into skins, which holds only unlocked skins, not into allSkins.
    /// </summary>
    [SerializeField] int index = 0;
    public TextMeshProUGUI skinName;
    public GameObject selectObj;
    /// <summary>
    /// Skin index restored by LoadInitial, which SetSkinInitial returns to.
    /// </summary>
    int initialSkinIndex;

    void Start()
    {
        LoadInitial();
    }
    private void OnEnable()
    {
        LoadInitial();
    }
    public void NextSkin()
    {
        index++;
        // Wraps forward, e.g. with 3 skins index goes 2 to 3, then back to 0.
        if (index > skins.Count - 1) index = 0;
        gm.defaultSkin = skins[index];
        gm.previewLauncher.LaunchBall();
        SetName();
    }

    public void PrevSkin()
    {
        index--;
        // Wraps backward from 0 to the last unlocked skin.
        if (index < 0) index = skins.Count - 1;
        gm.defaultSkin = skins[index];
        gm.previewLauncher.LaunchBall();
        SetName();
    }
    public void SetSkin(int skinIndex)
    {
        if (skinIndex < skins.Count && skinIndex > -1)
        {
            index = skinIndex;
            gm.defaultSkin = skins[skinIndex];
            gm.previewLauncher.LaunchBall();
            SetName();
        }

    }
    public void SetSkinInitial()
    {
        if (initialSkinIndex < skins.Count && initialSkinIndex > -1)
        {
            index = initialSkinIndex;
            gm.defaultSkin = skins[initialSkinIndex];
            gm.previewLauncher.LaunchBall();
            SetName();
        }
    }
    public void LoadInitial()
    {
        LoadSkins();
        // With nothing saved the name is empty, so GetSkinIndex falls back to 0.
        var skinNameCurrent = ES3.Load("selectedSkinName", gm.saveName,"");
        index = GetSkinIndex(skinNameCurrent);
        gm.defaultSkin = skins[index];
        SetName();
        initialSkinIndex = index;
    }

    public void SetSkinAwake()
    {
        if (index < skins.Count && index > -1)
        {
            gm.defaultSkin = skins[index];        
        }
    }
    public void SelectObject()
    {
        // DOTween delays the UI selection by 0.1 seconds.
        DOVirtual.DelayedCall(0.1f, () => { EventSystem.current.SetSelectedGameObject(selectObj); });
    }


    void SetName()
    {
        // The label uses NameOverride when set, but the asset name is what gets saved, because
        // LoadInitial matches on asset names.
        if (gm.defaultSkin.NameOverride != "")
        {
            skinName.text = gm.defaultSkin.NameOverride;
        }
        else
        {
            skinName.text = gm.defaultSkin.name;
        }
        //	save skin choice
        ES3.Save("selectedSkinName", gm.defaultSkin.name, gm.saveName);
    }

    public void SaveSkins()
    {
        Debug.Log("Savings Skins:");
        foreach (var item in skins)
        {
            foreach (var item2 in allSkins)
            {
                bool unlocked = false;
                if (item == item2)
                {
                    unlocked = true;
                    // Writes an unlock flag of true for each skin in skins that also appears in
                    // allSkins; nothing is written while cheats are active.
                    if (!gm.cheatsActive)
                    {
                        ES3.Save("SkinUnlocked_" + item.name, unlocked, gm.saveName);
                        Debug.Log(item.name + ": " + unlocked);
                    }
                }
            }
        }
    }
    public void LoadSkins()
    {
        skins.Clear();
        // Forces the skin named "Default 1" to count as unlocked before filtering.
        ES3.Save("SkinUnlocked_Default 1", true, gm.saveName);

        foreach (var item in allSkins)
        {
            // Missing flags read as false, so skins keeps allSkins order and contains only
            // unlocked skins.
            if (ES3.Load("SkinUnlocked_" + item.name, gm.saveName, false))
            {
                skins.Add(item);
            }
        }
    }

    // return skins index by skinName
    public int GetSkinIndex(string skinName)
    {
        // Returns the first match, or 0 when no name matches.
        int index = 0;
        for (int i = 0; i < skins.Count; i++)
        {
            if (skins[i].name == skinName)
            {
                index = i;
                return index;
            }
        }
       
        return index;
    }
}

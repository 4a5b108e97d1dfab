/*
 * Shows newly earned worlds and skins one at a time. On start it registers with the unlock
 * manager, drains that manager's unlock queue into local world and skin lists, adds the skins to
 * the ball skin manager and saves them. DisplayNext then pops one item per call: every queued
 * world before any skin, each list from its end. It returns false once both lists are empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using MText;
using TMPro;
using InControl;
using UnityEngine.UI;
using UnityEngine.Playables;
using DG.Tweening;

public class UnlockDisplayManager : MonoBehaviour
{
    private GameManager gm;
    public GameObject worldDisplayObject;
    public GameObject skinDisplayObject;
    public GameObject lightShaft;
    public Modular3DText textModular;

    /// <summary>
    /// Pending items to show; DisplayNext removes from the end of these lists.
    /// </summary>
    [SerializeField]
    private List<SkinScriptableObject> unlockedSkins = new List<SkinScriptableObject>();
    [SerializeField]
    private List<WorldDataScriptableObject> unlockedWorlds = new List<WorldDataScriptableObject>();

    private GameObject skinPrefab;
    /// <summary>
    /// Delayed call that reveals the current model, kept so a later DisplayNext can cancel it.
    /// </summary>
    private Tween showModel;

    void Start()
    {
        gm = GameManager.Instance;

        gm.unlockManager.displayManager = this;

        StartDisplay();
    }

    /// <summary>
    /// Example: unlock A gives world W1 and skin S1, unlock B gives world W2; the lists become [W1,
    /// W2] and [S1], and DisplayNext shows W2, then W1, then S1, then returns false.
    /// </summary>
    public void StartDisplay()
    {
        foreach (UnlockScriptableObject unlock in gm.unlockManager.unlockQueue)
        {
            foreach (WorldDataScriptableObject world in unlock.WorldUnlocks)
            {
                unlockedWorlds.Add(world);
            }

            foreach (SkinScriptableObject skin in unlock.SkinUnlocks)
            {
                unlockedSkins.Add(skin);
                gm.BallSkinManager.skins.Add(skin);
            }
        }

        // Skins go into the skin manager and are saved here, when the queue is drained, not when
        // each one is shown.
        gm.BallSkinManager.SaveSkins();

        // The queue is cleared after copying so the same unlocks are not moved into the lists
        // again.
        gm.unlockManager.unlockQueue.Clear();
        DisplayNext();
    }

    public bool DisplayNext()
    {
        // Everything is hidden and the text blanked first, so when both lists are empty the
        // display is left empty.
        worldDisplayObject.SetActive(false);
        skinDisplayObject.SetActive(false);
        lightShaft.SetActive(false);
        textModular.UpdateText("");
        PlayMakerFSM fsm = textModular.GetComponent<PlayMakerFSM>();
        // A model still waiting to appear for the previous item must not reappear over this one.
        showModel?.Kill();

        if (unlockedWorlds.Count > 0)
        {
            WorldDataScriptableObject world = unlockedWorlds[unlockedWorlds.Count - 1];
            // The model appears half a second after the light shaft and text.
            showModel = DOVirtual.DelayedCall(0.5f, () => worldDisplayObject.SetActive(true));
            lightShaft.SetActive(true);
            unlockedWorlds.RemoveAt(unlockedWorlds.Count - 1);
            gm.unlockManager.SetUnlockText("New World Unlocked");
            textModular.UpdateText(world.WorldName);

            fsm.SendEvent("_EXT01");
            

            SetWorldGraphics(world);
            return true;
        }

        else if (unlockedSkins.Count > 0)
        {
            SkinScriptableObject skin = unlockedSkins[unlockedSkins.Count - 1];
            showModel = DOVirtual.DelayedCall(0.5f, () => skinDisplayObject.SetActive(true));
            lightShaft.SetActive(true);
            unlockedSkins.RemoveAt(unlockedSkins.Count - 1);
            gm.unlockManager.SetUnlockText("New Skin Unlocked");
            string finaltext = "";
            // An empty override falls back to the asset's own name.
            if (skin.NameOverride != "")
                finaltext = skin.NameOverride;
            else
                finaltext = skin.name;
            textModular.UpdateText(finaltext);
            fsm.SendEvent("_EXT01");
            SetSkinGraphics(skin);
            return true;
        }

        else
            return false;
    }

    /// <summary>
    /// Puts the world's preview texture on material slot 0 of the first renderer under the world
    /// display, including inactive children, through a property block so shared materials are left
    /// unchanged.
    /// </summary>
    private void SetWorldGraphics(WorldDataScriptableObject data)
    {
        MaterialPropertyBlock _propBlock = new MaterialPropertyBlock();

        Renderer _renderer = worldDisplayObject.GetComponentInChildren<Renderer>(true);

        _renderer.GetPropertyBlock(_propBlock, 0);

        _propBlock.SetTexture("_MainTex", data.PreviewTexture);

        _renderer.SetPropertyBlock(_propBlock, 0);
    }

    private void SetSkinGraphics(SkinScriptableObject data)
    {
        MaterialPropertyBlock _propBlock = new MaterialPropertyBlock();

        Renderer _renderer = skinDisplayObject.GetComponentInChildren<Renderer>(true);
        _renderer.enabled = true;

        // The prefab made for the previous skin is removed so models do not pile up.
        if (skinPrefab)
            Destroy(skinPrefab);

        // A skin with its own prefab hides the plain ball renderer and shows the prefab in its
        // place; the material and mesh below are skipped.
        if (data.Prefab != null)
        {
            _renderer.enabled = false;
            skinPrefab = Instantiate(data.Prefab, _renderer.transform);
            return;
        }

        // Without a prefab the ball gets the skin's single material and mesh, then its texture and
        // colour through a property block.
        _renderer.materials = new Material[1] { data.BallMaterial };
        skinDisplayObject.GetComponentInChildren<MeshFilter>(true).mesh = data.BallModel;
        _renderer.GetPropertyBlock(_propBlock);
        _propBlock.SetTexture("_MainTex", data.BallTexture);
        _propBlock.SetColor("_MainColor", data.MainColor);

        _renderer.SetPropertyBlock(_propBlock);
    }
}

/*
 * Keys 1 to 8 each reset the matching multiplayer skin slot to the default skin and play a
 * confirmation clip whose pitch rises with the slot number, so each slot sounds different.
 */
using UnityEngine;

public class MultiplayerSkinSelector : MonoBehaviour
{
    GameManager gm;
    public AudioClip clip;
    public float vol, pitch, pitchVar = 0.1f;

    void Start()
    {
        gm = GameManager.Instance;
    }

    void Update()
    {
        // Each key is checked separately, so several keys pressed in the same frame each reset
        // their slot and play a sound, and multiplayerSkins needs at least 8 entries. Key n writes
        // index n-1 and plays at pitch + pitchVar*n; for example, pitch 1 and pitchVar 0.1 give
        // 1.3 for key 3.
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            gm.multiplayerSkins[0] = gm.defaultSkin;
            gm.audioManager.PlayLocal(clip, vol, pitch + (pitchVar * 1));
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            gm.multiplayerSkins[1] = gm.defaultSkin;
            gm.audioManager.PlayLocal(clip, vol, pitch + (pitchVar * 2));
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            gm.multiplayerSkins[2] = gm.defaultSkin;
            gm.audioManager.PlayLocal(clip, vol, pitch + (pitchVar * 3));
        }
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            gm.multiplayerSkins[3] = gm.defaultSkin;
            gm.audioManager.PlayLocal(clip, vol, pitch + (pitchVar * 4));
        }
        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            gm.multiplayerSkins[4] = gm.defaultSkin;
            gm.audioManager.PlayLocal(clip, vol, pitch + (pitchVar * 5));
        }
        if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            gm.multiplayerSkins[5] = gm.defaultSkin;
            gm.audioManager.PlayLocal(clip, vol, pitch + (pitchVar * 6));
        }
        if (Input.GetKeyDown(KeyCode.Alpha7))
        {
            gm.multiplayerSkins[6] = gm.defaultSkin;
            gm.audioManager.PlayLocal(clip, vol, pitch + (pitchVar * 7));
        }
        if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            gm.multiplayerSkins[7] = gm.defaultSkin;
            gm.audioManager.PlayLocal(clip, vol, pitch + (pitchVar * 8));
        }
    }
}

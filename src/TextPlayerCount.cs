/*
 * Writes GameManager's player count onto a 3D text when enabled and whenever UpdatePlayerCount is
 * called, which also plays clip if one is set.
 */
using UnityEngine;

public class TextPlayerCount : MonoBehaviour
{
    GameManager gm;
    public MText.Modular3DText text3d;
    public AudioClip clip;
    public float vol, pitch;

    void Start()
    {
        gm = GameManager.Instance;
    }

    private void OnEnable()
    {
        // OnEnable runs before Start, so gm is fetched here as well.
        gm = GameManager.Instance;
        text3d.UpdateText(gm.playerCount.ToString());
    }

    public void UpdatePlayerCount()
    {
        text3d.UpdateText(gm.playerCount.ToString());
        if (clip)
        {
            gm.audioManager.PlayLocal(clip, vol, pitch);
        }
    }
}

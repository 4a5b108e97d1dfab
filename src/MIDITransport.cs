/*
 * Each time it is enabled, shows the MIDI transport UI only while the game manager's custom MIDI
 * flag is set.
 */
using UnityEngine;
using InControl;
using TMPro;

public class MIDITransport : MonoBehaviour
{
    GameManager gm;

    public GameObject uiTransport;

    void OnEnable()
    {
        gm = GameManager.Instance;
        if (!gm.customMIDI)
        {
            uiTransport.SetActive(false);
        }
        else
        {
            uiTransport.SetActive(true);
        }
    }
}

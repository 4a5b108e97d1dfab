/*
 * Shows the current MIDI song name in a text label, refreshed on each enable and whenever
 * UpdateName is called.
 */
using UnityEngine;
using InControl;
using TMPro;

public class MIDISongName : MonoBehaviour
{
    public TextMeshProUGUI text;
    GameManager gm;

    public void OnEnable()
    {
        gm = GameManager.Instance;
        UpdateName();
    }

    public void UpdateName()
    {
        text.text = gm.audioManager.midiScript.GetCurrentSongName();
    }
}

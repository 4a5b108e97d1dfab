/*
 * Shows and hides lane banner messages and text overlays. Banners are UI_ButtonMove items matched
 * by GameObject name. The match is shown, animated in and has its clip played; the rest animate
 * out and are deactivated after time seconds. lastActive remembers the latest banner so that an
 * empty name can play its closing clip2.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

public class LaneMessageManager : MonoBehaviour
{
    GameManager gm;
    public UI_ButtonMove[] messages;
    public UI_ButtonMove[] messagesNoEx;
    public GameObject[] textMessages;

    public TextMeshProUGUI[] customText;

    public float time = 0.5f;

    UI_ButtonMove lastActive;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;
    }

    public void DisplayLaneMessage(string name)
    {
        // Each message matching the name is shown; with duplicate names every match shows and
        // lastActive ends on the last one.
        foreach(UI_ButtonMove message in messages)
        {
            if(message.name == name)
            {
                message.gameObject.SetActive(true);
                message.ActivateMove(time);
                lastActive = message;

                if(message.clip)
                {
                    gm.audioManager.PlayLocal(message.clip, message.vol, message.pitch);
                }
                continue;
            }

            message.DeactivateMove(time);
            // Deactivation waits out the out animation of the same length; the foreach variable is
            // captured per iteration, so each delayed call hides its own message.
            DOVirtual.DelayedCall(time, () => { message.gameObject.SetActive(false); });
        }

        // An empty name matches no banner, so every banner animates out; the closing clip plays
        // once and lastActive is cleared, so a second empty call stays silent.
        if (name == "" && lastActive)
        {
            gm.audioManager.PlayLocal(lastActive.clip2, lastActive.vol2, lastActive.pitch2);
            lastActive = null;
        }
    }

    public void DisplayTextMessage(string name)
    {
        // Exactly the objects named name stay active; an unknown or empty name hides them all.
        foreach(GameObject message in textMessages)
        {
            if(message.name == name)
            {
                message.SetActive(true);
                continue;
            }

            message.SetActive(false);
        }
    }

    /// <summary>
    /// Acts only on messagesNoEx. Showing a name leaves the other messages as they are; an empty
    /// name plays the last message's closing sound, if one is still set, and hides them all.
    /// </summary>
    public void DisplayLaneMessageOverride(string name)
    {
        if (name == "")
        {
            if (lastActive)
            {
                gm.audioManager.PlayLocal(lastActive.clip2, lastActive.vol2, lastActive.pitch2);
            }
            foreach (UI_ButtonMove message in messagesNoEx)
            {
                message.DeactivateMove(time);
                DOVirtual.DelayedCall(time, () => { message.gameObject.SetActive(false); });
            }
        }
        else
        {
            foreach (UI_ButtonMove message in messagesNoEx)
            {
                if (message.name == name)
                {
                    message.gameObject.SetActive(true);
                    message.ActivateMove(time);
                    lastActive = message;

                    if (message.clip)
                    {
                        gm.audioManager.PlayLocal(message.clip, message.vol, message.pitch);
                    }
                    continue;
                }
            }
        }
    }

    public void DisplayCustomText(string tex)
    {
        // Hides every text message before the custom text is shown.
        foreach (GameObject message in textMessages)
        {
            message.SetActive(false);
        }

        for (int i = 0; i < customText.Length; i++)
        {
            customText[i].text = tex;
        }

        // Needs at least one customText entry; the first one's parent is the panel that gets
        // activated.
        customText[0].transform.parent.gameObject.SetActive(true);
    }
}

/*
 * Connects a PlayMaker tutorial state machine to the game: it gives the machine the game manager
 * and tutorial manager, disables it if the save says the tutorial is done, and turns each Launch
 * press into an advance event.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using MText;
using TMPro;
using InControl;
using UnityEngine.UI;
using UnityEngine.Playables;
using DG.Tweening;

public class TutorialScript : MonoBehaviour
{
    private GameManager gm;
    public PlayMakerFSM tutorialFSM;
    private bool tutorialFinished;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;
        // These FSM variables must be set before the machine runs states that use them, which is
        // why this happens in Start.
        tutorialFSM.FsmVariables.GetFsmObject("gameManager").Value = gm;
        tutorialFSM.FsmVariables.GetFsmObject("tutorialManager").Value = gm.uiMenuManager.tutorialManager;

        // A missing key loads as false, so a fresh save plays the tutorial.
        tutorialFinished = ES3.Load<bool>("TutorialFinished", gm.saveName, false);

        if (tutorialFinished)
        {
            tutorialFSM.SendEvent("DISABLE");
        }
    }

    // Update is called once per frame
    void Update()
    {
        // WasPressed is true only on the frame the button goes down, so holding Launch advances
        // one step.
        if (gm.characterActions.Launch.WasPressed)
        {
            tutorialFSM.SendEvent("_InputAdvance");
        }
    }
}

using UnityEngine;
using InControl;

public class IntroSceneManager : MonoBehaviour
{
    GameManager gm;
    public PlayMakerFSM fsm;

    private void Start()
    {
        gm = GameManager.Instance;
    }

    private void Update()
    {
        // Only the frame submit or cancel goes down sends the advance event, so holding it skips
        // one step.
        if (gm.characterActions.Submit.WasPressed || gm.characterActions.Cancel.WasPressed)
        {
            fsm.SendEvent("_InputAdvance");
        }
    }

    public void DoFade(FadeType fade, float time)
    {
        gm.fadeManager.ScreenFade(fade, time);
    }

    public void LoadMenuScene()
    {
        gm.LoadTitleMenu();
    }
}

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
        // Read every frame, so holding submit or cancel sends the advance event again on each
        // frame it stays pressed.
        if (gm.characterActions.Submit || gm.characterActions.Cancel)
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

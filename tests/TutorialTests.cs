using Example;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest {
    [Fact]
    public void TheTutorialIsShownAdvancedByLaunchAndSavedAsFinished() {
        GameManager gm = Lane();
        TutorialManager manager = gm.uiMenuManager.tutorialManager;
        manager.uiCanvasGroups = new CanvasGroup[5];
        for (int i = 0; i < 5; i++) manager.uiCanvasGroups[i] = Make<CanvasGroup>("Group" + i, manager.transform);
        TutorialScript script = Make<TutorialScript>("Tutorial");
        Engine.Step(1 / 60f);
        Assert.Same(gm, script.tutorialFSM.FsmVariables.GetFsmObject("gameManager").Value);
        Assert.Same(manager, script.tutorialFSM.FsmVariables.GetFsmObject("tutorialManager").Value);
        Assert.DoesNotContain("DISABLE", script.tutorialFSM.SentEvents);

        gm.StartTutorial();
        Engine.Step(1 / 60f);
        Assert.True(manager.gameObject.activeSelf);
        manager.DisplayText(SceneKit.Asset<TextScriptableObject>("Step1", ("textMain", "Aim the ball"), ("textShadow", "Aim")));
        Hold(KeyCode.Space, 2.1f);
        Assert.Equal("Aim the ball", manager.tutorialText.text);
        Assert.Equal(1f, manager.uiCanvasGroups[4].alpha);
        Assert.Contains("_InputAdvance", script.tutorialFSM.SentEvents);
        Assert.DoesNotContain("InputAdvance", gm.turnFlowFSM.SentEvents);

        gm.EndTutorial();
        Assert.False(manager.gameObject.activeSelf);
        Assert.True(ES3.Load<bool>("TutorialFinished", gm.saveName, false));
        TutorialScript next = Make<TutorialScript>("Tutorial Again");
        Engine.Step(1 / 60f);
        Assert.Contains("DISABLE", next.tutorialFSM.SentEvents);
    }
}

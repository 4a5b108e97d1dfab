using System.Linq;
using UnityEngine;
using Xunit;

public class J01_Intro : GameTest {
    [Fact]
    public void LogoLettersAppearThenAdvanceInputAndTitleMenuLoad() {
        GameManager gm = Game();
        gm.currentState = GameState.Intro;
        bool menuBuilt = false;
        Engine.Scenes["MainMenu"] = () => menuBuilt = true;

        // Built inactive so LogoScript.Awake sees its letters.
        var logoObj = new GameObject("Logo");
        logoObj.SetActive(false);
        LogoScript logo = logoObj.AddComponent<LogoScript>();
        Example.SceneKit.Fill(logo);
        logo.text1 = Letters(logoObj.transform, "A", 3);
        logo.text2 = Letters(logoObj.transform, "B", 2);
        MeshRenderer rend = logo.text1[0].gameObject.AddComponent<MeshRenderer>();
        logoObj.SetActive(true);
        IntroSceneManager intro = Make<IntroSceneManager>("Intro");
        Engine.Step(1 / 60f);
        Transform[] letters = logo.text1.Concat(logo.text2).ToArray();
        Assert.All(letters, t => Assert.False(t.gameObject.activeSelf));

        // The intro graph calls each reveal until it reports done.
        int calls = 0;
        while (!logo.DisplayNextLetterText1(0.5f)) { calls++; Run(0.1f); }
        while (!logo.DisplayNextLetterText2(0.5f)) { calls++; Run(0.1f); }
        Assert.Equal(5, calls);
        Run(1.6f);
        Assert.All(letters, t => {
            Assert.True(t.gameObject.activeSelf);
            Assert.Equal(2f, t.localPosition.z, 3);
        });
        var block = new MaterialPropertyBlock();
        rend.GetPropertyBlock(block);
        Assert.Equal(new Color(1, 196f / 255f, 0, 1), block.GetColor("_MainColor"));
        Assert.DoesNotContain("_InputAdvance", intro.fsm.SentEvents);

        Input.PressKey(KeyCode.Return);
        Engine.Step(1 / 60f);
        Assert.Contains("_InputAdvance", intro.fsm.SentEvents);

        intro.LoadMenuScene();
        Run(1.9f);
        Assert.False(menuBuilt);
        Run(0.2f);
        Assert.True(menuBuilt);
    }

    static Transform[] Letters(Transform parent, string name, int n) =>
        Enumerable.Range(0, n).Select(i => {
            var t = new GameObject(name + i).transform;
            t.SetParent(parent, false);
            t.localPosition = new Vector3(i, 0, 0);
            return t;
        }).ToArray();
}

/*
 * The intro is checked from hidden logo letters through to loading the main menu. The two reveal
 * methods are called over and over until each reports done, and every letter must end up active at
 * local z of 2 with the set colour on the renderer. Return then sends "_InputAdvance" to the intro
 * graph, and LoadMenuScene builds the "MainMenu" scene only after roughly two seconds. The Letters
 * helper makes n children named by prefix and index, placed one unit apart along x.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class IntroTests : GameTest {
    [Fact]
    public void LogoLettersAppearThenAdvanceInputAndTitleMenuLoad() {
        GameManager gm = Game();
        gm.currentState = GameState.Intro;
        bool menuBuilt = false;
        // Registering this builder for "MainMenu" lets the test see exactly when the scene gets
        // built.
        Engine.Scenes["MainMenu"] = () => menuBuilt = true;

        MeshRenderer rend = null;
        LogoScript logo = Make<LogoScript>(l => {
            l.text1 = Letters(l.transform, "A", 3);
            l.text2 = Letters(l.transform, "B", 2);
            rend = l.text1[0].gameObject.AddComponent<MeshRenderer>();
        }, "Logo");
        IntroSceneManager intro = Make<IntroSceneManager>("Intro");
        Engine.Step(1 / 60f);
        Transform[] letters = logo.text1.Concat(logo.text2).ToArray();
        Assert.All(letters, t => Assert.False(t.gameObject.activeSelf));

        // The intro graph calls each reveal until it reports done.
        int calls = 0;
        while (!logo.DisplayNextLetterText1(0.5f)) { calls++; Run(0.1f); }
        while (!logo.DisplayNextLetterText2(0.5f)) { calls++; Run(0.1f); }
        // Three text1 letters and two text2 letters give five calls that return false before each
        // reveal reports done.
        Assert.Equal(5, calls);
        Run(1.6f);
        Assert.All(letters, t => {
            Assert.True(t.gameObject.activeSelf);
            Assert.Equal(2f, t.localPosition.z, 3);
        });
        Assert.Equal(new Color(1, 196f / 255f, 0, 1), Block(rend).GetColor("_MainColor"));
        // No advance event may be sent before a key is pressed.
        Assert.DoesNotContain("_InputAdvance", intro.fsm.SentEvents);

        Hold(KeyCode.Return);
        Assert.Contains("_InputAdvance", intro.fsm.SentEvents);

        intro.LoadMenuScene();
        // The menu scene is still unbuilt at 1.9 s and is built by 2.1 s.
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

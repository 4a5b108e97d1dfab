using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Example.SceneKit;

public class SceneLoadsTests : GameTest {
    readonly List<string> built = new List<string>();

    [Fact]
    public void LoadLaneStartsANewGameFadesThenBuildsTheLaneScene() {
        GameManager gm = TwoLaneGame(0);
        gm.playerCount = 2;
        gm.LoadLane();
        Assert.Equal(2, gm.frameManagerList.Count);
        Assert.Equal(2, gm.uiFramesList.Count);
        Assert.True(gm.fadeManager.isFading);
        Assert.Equal("InCascadeAlternate", gm.fadeManager.tileFadeAnim.playedState);
        Run(1.9f);
        Assert.Empty(built);
        Run(0.2f);
        Assert.Equal(new[] { "Lane1" }, built);
    }

    [Theory]
    [InlineData("Next", 1, "MainMenu")]
    [InlineData("Previous", 0, "MainMenu")]
    [InlineData("Next", 0, "Lane2")]
    [InlineData("Previous", 1, "Lane1")]
    [InlineData("Title", 0, "MainMenu")]
    [InlineData("Reset", 1, "BufferScene Lane2")]
    public void EachLoadEndsOnItsScene(string call, int laneIndex, string scenes) {
        GameManager gm = TwoLaneGame(laneIndex);
        if (call == "Next") gm.LoadNextLane();
        else if (call == "Previous") gm.LoadPreviousLane();
        else if (call == "Title") gm.LoadTitleMenu();
        else gm.LoadLaneReset();
        Assert.Equal("InCascadeAlternate", gm.fadeManager.tileFadeAnim.playedState);
        Run(3f);
        Assert.Equal(scenes, string.Join(" ", built));
        if (scenes == "MainMenu") Assert.Equal(GameState.Transition, gm.currentState);
    }

    GameManager TwoLaneGame(int laneIndex) {
        GameManager gm = Game();
        gm.currentState = GameState.Menu;
        var lane1 = Asset<LaneDataScriptableObject>("L1", ("sceneName", "Lane1"));
        var lane2 = Asset<LaneDataScriptableObject>("L2", ("sceneName", "Lane2"));
        gm.currentWorld = World("W", lane1, lane2);
        gm.SetWorld();
        gm.laneIndex = laneIndex;
        gm.currentLane = gm.laneList[laneIndex];
        foreach (string name in new[] { "MainMenu", "Lane1", "Lane2" }) Engine.Scenes[name] = () => built.Add(name);
        Engine.Scenes["BufferScene"] = () => {
            built.Add("BufferScene");
            new GameObject("Loader").AddComponent<BufferSceneLaneLoader>();
        };
        return gm;
    }
}

using TMPro;
using UnityEngine;
using Xunit;
using static Example.SceneKit;

public class J05_WorldLaneSelect : GameTest {
    [Fact]
    public void WorldCardsShowLocksAndTotalsThenTheChosenWorldsLanesShowNameBestScoreAndMedals() {
        GameManager gm = Game();
        gm.currentState = GameState.Menu;
        var lane1 = Asset<LaneDataScriptableObject>("L1", ("laneName", "First"));
        var lane2 = Asset<LaneDataScriptableObject>("L2", ("laneName", "Second"));
        ES3.Save("A_Open", true, gm.saveName);
        ES3.Save("L1_score", 120, gm.saveName);
        ES3.Save("L1_star", true, gm.saveName);
        MenuScript menu = Menu(gm);

        UI_WorldDisplay display = Inactive<UI_WorldDisplay>(menu.transform, "Worlds");
        display.defaultPos = new Vector3(100, 0, 0);
        display.posOffset = new Vector3(300, 0, 0);
        UI_WorldSelectButton open = Card(display.transform, World("Park", lane1, lane2), "A_Open");
        UI_WorldSelectButton locked = Card(display.transform, World("Moon", lane1), "A_Moon");
        display.worldButtons = new[] { (RectTransform)open.transform, (RectTransform)locked.transform };
        display.gameObject.SetActive(true);
        Run(0.5f);
        Assert.Equal("Park", Text(open, "text"));
        Assert.Equal("2/6", Text(open, "medalText"));
        Assert.Equal("1/2", Text(open, "starText"));
        Assert.Equal("LOCKED", Text(locked, "text"));
        Assert.False(Get<TextMeshProUGUI>(locked, "medalText").gameObject.activeInHierarchy);

        display.IncrementButtonPosition();
        Run(0.3f);
        Assert.Same(locked, display.currentWorld);
        Assert.Equal(Vector3.one, locked.transform.localScale);
        display.SetWorld();
        Assert.NotSame(open.worldData, gm.currentWorld);
        Assert.Empty(menu.menuSwapFSM.SentEvents);

        display.IncrementButtonPosition();
        display.SetWorld();
        Assert.Same(open.worldData, gm.currentWorld);
        Assert.Same(lane1, gm.currentLane);
        Assert.Equal(new[] { "Menu_Swap" }, menu.menuSwapFSM.SentEvents);
        Assert.Same(display.laneMenu, menu.menuSwapFSM.FsmVariables.FindFsmGameObject("menuTarget").Value);

        Menu_LaneDisplay lanes = Inactive<Menu_LaneDisplay>(menu.transform, "Lane Display");
        menu.currentLaneDisplay = lanes;
        lanes.gameObject.SetActive(true);
        Run(2.5f);
        Assert.Equal("First", lanes.textName.text);
        Assert.Equal("120", lanes.scoreBest.text);
        Assert.True(lanes.medalBronze.activeSelf && lanes.medalSilver.activeSelf && lanes.medalStar.activeSelf);
        Assert.False(lanes.medalGold.activeSelf);

        menu.SelectNextLane();
        menu.DisplayNewLane();
        Run(2.5f);
        Assert.Equal("Second", lanes.textName.text);
        Assert.Equal("0", lanes.scoreBest.text);
        Assert.False(lanes.medalBronze.activeSelf || lanes.medalStar.activeSelf);

        Make<GameModeSelect>().gameType = GameType.Mix10;
        Engine.Step(1 / 60f);
        Assert.Equal(GameType.Mix10, gm.CurrentGameType);
    }

    [Theory]
    [InlineData(true, 2, 0)]
    [InlineData(false, 0, 2)]
    public void LaneSelectionWrapsAtBothEnds(bool next, int from, int to) {
        GameManager gm = Game();
        MenuScript menu = Menu(gm);
        gm.currentWorld = World("Park", Asset<LaneDataScriptableObject>("L1"), Asset<LaneDataScriptableObject>("L2"), Asset<LaneDataScriptableObject>("L3"));
        gm.SetWorld();
        gm.laneIndex = from;
        if (next) menu.SelectNextLane();
        else menu.SelectPreviousLane();
        Assert.Equal(to, gm.laneIndex);
        Assert.Same(gm.laneList[to], gm.currentLane);
    }

    [Fact]
    public void ALockedTutorialWorldStillOpens() {
        GameManager gm = Game();
        MenuScript menu = Menu(gm);
        UI_WorldDisplay display = Inactive<UI_WorldDisplay>(menu.transform, "Worlds");
        UI_WorldSelectButton card = Card(display.transform, World("Tutorial", Asset<LaneDataScriptableObject>("T1")), "A_Tut");
        display.worldButtons = new[] { (RectTransform)card.transform };
        display.gameObject.SetActive(true);
        Engine.Step(1 / 60f);
        Assert.False(card.worldUnlocked);
        display.SetWorld();
        Assert.Same(card.worldData, gm.currentWorld);
    }

    static WorldDataScriptableObject World(string name, params LaneDataScriptableObject[] lanes) =>
        Asset<WorldDataScriptableObject>(name, ("worldName", name), ("lanes", lanes));

    // A world card as the prefab holds it: the medal and star texts each sit on their own panel.
    static UI_WorldSelectButton Card(Transform parent, WorldDataScriptableObject world, string achievement) {
        UI_WorldSelectButton card = Inactive<UI_WorldSelectButton>(parent, world.name);
        card.worldData = world;
        card.checkifLocked = true;
        Set(card, "unlockData", Asset<UnlockScriptableObject>("U", ("achievementName", achievement)));
        Set(card, "medalText", Make<RectTransform>("Medals", card.transform).gameObject.AddComponent<TextMeshProUGUI>());
        Set(card, "starText", Make<RectTransform>("Stars", card.transform).gameObject.AddComponent<TextMeshProUGUI>());
        Fill(card);
        card.gameObject.SetActive(true);
        return card;
    }

    static T Inactive<T>(Transform parent, string name) where T : Component {
        GameObject go = Make<RectTransform>(name, parent).gameObject;
        go.SetActive(false);
        T c = go.AddComponent<T>();
        Fill(c);
        return c;
    }

    static T Get<T>(object o, string field) =>
        (T)o.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(o);

    static string Text(UI_WorldSelectButton card, string field) => Get<TextMeshProUGUI>(card, field).text;

    static MenuScript Menu(GameManager gm) => gm.uiMenuManager.uiMenu.GetComponent<MenuScript>();
}

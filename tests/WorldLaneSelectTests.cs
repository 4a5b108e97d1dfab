/*
 * Drives the world and lane menus through a full selection flow, using SceneKit scene helpers,
 * values saved with ES3 under the game's save name, and reflection into the world cards'
 * non-public text fields. The first test builds a two-card world carousel. It checks lock state
 * and the medal and star totals, moves and selects worlds, then watches the lane display fill in
 * and a game mode apply. The other tests check that lane selection wraps at both ends and that a
 * locked tutorial world can still be chosen. The save keys are written before the menu and cards
 * are made.
 */
using TMPro;
using UnityEngine;
using Xunit;
using static Example.SceneKit;

public class WorldLaneSelectTests : GameTest {
    [Fact]
    public void WorldCardsShowLocksAndTotalsThenTheChosenWorldsLanesShowNameBestScoreAndMedals() {
        GameManager gm = Game();
        gm.currentState = GameState.Menu;
        var lane1 = Asset<LaneDataScriptableObject>("L1", ("laneName", "First"));
        var lane2 = Asset<LaneDataScriptableObject>("L2", ("laneName", "Second"));
        // Only A_Open is saved, so the Moon card, whose A_Moon key stays unset, is the locked one;
        // L1's score and star feed the later totals and medal checks.
        ES3.Save("A_Open", true, gm.saveName);
        ES3.Save("L1_score", 120, gm.saveName);
        ES3.Save("L1_star", true, gm.saveName);
        MenuScript menu = Menu(gm);

        UI_WorldSelectButton open = null, locked = null;
        UI_WorldDisplay display = Make<UI_WorldDisplay>(d => {
            d.defaultPos = new Vector3(100, 0, 0);
            d.posOffset = new Vector3(300, 0, 0);
            open = Card(d.transform, World("Park", lane1, lane2), "A_Open");
            locked = Card(d.transform, World("Moon", lane1), "A_Moon");
            d.worldButtons = new[] { (RectTransform)open.transform, (RectTransform)locked.transform };
        }, "Worlds", menu.transform);
        Run(0.5f);
        Assert.Equal("Park", Text(open, "text"));
        // The totals span both Park lanes, but only L1 has a saved score and star, giving 2 of 6
        // medals and 1 of 2 stars.
        Assert.Equal("2/6", Text(open, "medalText"));
        Assert.Equal("1/2", Text(open, "starText"));
        Assert.Equal("LOCKED", Text(locked, "text"));
        Assert.False(Get<TextMeshProUGUI>(locked, "medalText").gameObject.activeInHierarchy);

        // A second press mid-move and a wrap both leave the selected card in the same slot.
        Vector3 slot = open.transform.localPosition;
        // The reverse press comes after only 0.1 s of the first move, and 0.3 s is then allowed
        // for the card to settle.
        display.IncrementButtonPosition();
        Run(0.1f);
        display.DeccrementButtonPosition();
        Run(0.3f);
        Assert.Equal(slot, open.transform.localPosition);
        // With two cards, stepping back from the first wraps to the last card, which then takes
        // the same slot.
        display.DeccrementButtonPosition();
        Run(0.3f);
        Assert.Equal(slot, locked.transform.localPosition);
        // This returns to Park, so the next step selects Moon afresh.
        display.IncrementButtonPosition();
        Run(0.3f);

        display.IncrementButtonPosition();
        Run(0.3f);
        Assert.Same(locked, display.currentWorld);
        Assert.Equal(Vector3.one, locked.transform.localScale);
        // Choosing the locked Moon world leaves the current world unchanged and sends no menu
        // event.
        display.SetWorld();
        Assert.NotSame(open.worldData, gm.currentWorld);
        Assert.Empty(menu.menuSwapFSM.SentEvents);

        // No time runs between the step and SetWorld, so the choice follows the new index at once
        // rather than the end of the move.
        display.IncrementButtonPosition();
        display.SetWorld();
        Assert.Same(open.worldData, gm.currentWorld);
        Assert.Same(lane1, gm.currentLane);
        Assert.Equal(new[] { "Menu_Swap" }, menu.menuSwapFSM.SentEvents);
        Assert.Same(display.laneMenu, Target(menu));

        // The lane display is made only after the world is set, and 2.5 s is allowed before its
        // texts and medals are checked.
        Menu_LaneDisplay lanes = Make<Menu_LaneDisplay>(l => menu.currentLaneDisplay = l, "Lane Display", menu.transform);
        Run(2.5f);
        Assert.Equal("First", lanes.textName.text);
        Assert.Equal("120", lanes.scoreBest.text);
        Assert.True(lanes.medalBronze.activeSelf && lanes.medalSilver.activeSelf && lanes.medalStar.activeSelf);
        Assert.False(lanes.medalGold.activeSelf);

        // Lanes are switched three times with almost no time between, ending one step past the
        // first lane.
        menu.SelectNextLane();
        menu.DisplayNewLane();
        Run(0.1f);
        menu.SelectPreviousLane();
        menu.DisplayNewLane();
        menu.SelectNextLane();
        menu.DisplayNewLane(); // the first lane's pending medals must not show on this one
        Run(2.5f);
        Assert.Equal("Second", lanes.textName.text);
        Assert.Equal("0", lanes.scoreBest.text);
        Assert.False(lanes.medalBronze.activeSelf || lanes.medalStar.activeSelf);

        // A single 1/60 s step is enough for the new mode select to pass its type to the game
        // manager.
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
        // This loads the world, so the laneList that is indexed below follows its three lanes.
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
        UI_WorldSelectButton card = null;
        UI_WorldDisplay display = Make<UI_WorldDisplay>(d => {
            card = Card(d.transform, World("Tutorial", Asset<LaneDataScriptableObject>("T1")), "A_Tut");
            d.worldButtons = new[] { (RectTransform)card.transform };
        }, "Worlds", menu.transform);
        Engine.Step(1 / 60f);
        // A_Tut was never saved, so after one step the card reads as locked.
        Assert.False(card.worldUnlocked);
        display.SetWorld();
        Assert.Same(card.worldData, gm.currentWorld);
    }

    // A world card as the prefab holds it: the medal and star texts each sit on their own panel.
    static UI_WorldSelectButton Card(Transform parent, WorldDataScriptableObject world, string achievement) =>
        Make<UI_WorldSelectButton>(card => {
            card.worldData = world;
            // With checkifLocked set, the card tests its unlockData achievement.
            card.checkifLocked = true;
            Set(card, "unlockData", Achievement(achievement));
            Set(card, "medalText", Make<TextMeshProUGUI>("Medals", card.transform));
            Set(card, "starText", Make<TextMeshProUGUI>("Stars", card.transform));
        }, world.name, parent);

    /// <summary>
    /// GetField finds only non-public instance fields declared on the object's runtime type, and it
    /// returns null for a name it cannot find.
    /// </summary>
    static T Get<T>(object o, string field) =>
        (T)o.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(o);

    static string Text(UI_WorldSelectButton card, string field) => Get<TextMeshProUGUI>(card, field).text;
}

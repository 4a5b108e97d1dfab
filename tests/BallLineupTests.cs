/*
 * Tests the game manager's ball lineup. It covers the UI and preview for the selected ball, and a
 * pickup that adds uses. It also covers SetBallLoadout turning a lane's loadout into a lineup with
 * a use count per ball, GetBall spending those uses, and wrapping in BallNext and BallPrevious.
 * Shown makes a bare mesh object for display components to write into.
 */
using Example;
using TMPro;
using UnityEngine;
using Xunit;

public class BallLineupTests : GameTest {
    static BowlingBallScriptableObject Ball(string name) => SceneKit.Asset<BowlingBallScriptableObject>(name, ("ballName", name));

    static GameObject Shown(string name) {
        var go = new GameObject(name);
        go.AddComponent<MeshFilter>();
        go.AddComponent<MeshRenderer>();
        return go;
    }

    [Fact]
    public void TheSelectedBallItsAbilityAndCountAreShownAndAPickupAddsUses() {
        GameManager gm = Lane();
        var info = Make<UI_BallInfoManager>("Ball Info");
        info.lightTex = new Texture[3];
        var display = Make<UI_BallDisplay>("Ball Display");
        display.ballDisplay = Shown("Display Model");
        var preview = Make<BallPreviewScript>("Preview");
        preview.ballPreview = Shown("Preview Model");
        gm.laneMessageManager.customText = new[] { Make<TextMeshProUGUI>("Custom", new GameObject("Custom Parent").transform) };
        var pickup = Make<Pickup_Ball>("Ball Pickup");
        pickup.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        pickup.ballDisplay = Shown("Pickup Model");
        BowlingBallScriptableObject heavy = gm.currentLane.BallLoadout[0];
        pickup.ballData = heavy;

        // BallNext moves from the default ball to the lane's first loadout ball, Heavy, which has
        // two uses.
        gm.BallNext();
        Engine.Step(1 / 60f);
        Assert.Equal(("Heavy", "Explode", "2"), (info.currentBallText.text, info.ability.text, info.ballCount.text));
        Assert.Same(heavy.BallModel, display.ballDisplay.GetComponent<MeshFilter>().mesh);
        Assert.Same(heavy.BallMaterial, preview.GetComponentInChildren<MeshRenderer>().sharedMaterial);

        // Picking up the same ball raises its count to 3 and names it in a lane message, without
        // adding a lineup entry.
        pickup.SendMessage("OnTriggerEnter", StandInBall().GetComponent<Collider>());
        Engine.Step(1 / 60f);
        Assert.Equal("3", info.ballCount.text);
        Assert.Equal("Heavy", gm.laneMessageManager.customText[0].text);
        Assert.Equal(2, gm.ballLineup.Count);
    }

    [Fact]
    public void LoadoutCountsDuplicatesAndGetBallUsesThemUpButNeverTheDefault() {
        GameManager gm = Game();
        BowlingBallScriptableObject a = Ball("A"), b = Ball("B");
        // The loadout A, A, B collapses to one entry per ball behind the default ball, with a
        // count of 2 for A and 1 for B.
        gm.currentLane = SceneKit.Asset<LaneDataScriptableObject>("Lane", ("ballLoadout", new[] { a, a, b }));
        gm.SetBallLoadout();
        Assert.Equal(new[] { gm.defaultBall, a, b }, gm.ballLineup);
        Assert.Equal((2, 1), (gm.ballDictionary[a], gm.ballDictionary[b]));

        int defaultUses = gm.ballDictionary[gm.defaultBall];
        Assert.Same(gm.defaultBall, gm.GetBall());
        Assert.Equal(defaultUses, gm.ballDictionary[gm.defaultBall]);

        // B has one use, so taking it removes B from both the lineup and the dictionary, and
        // ballIndex must still point inside the shorter lineup.
        gm.ballIndex = 2;
        Assert.Same(b, gm.GetBall());
        Assert.DoesNotContain(b, gm.ballLineup);
        Assert.False(gm.ballDictionary.ContainsKey(b));
        Assert.InRange(gm.ballIndex, 0, gm.ballLineup.Count - 1);

        // A's first take leaves 1 use; the second removes A, leaving only the default ball and
        // ballIndex back at 0.
        gm.ballIndex = 1;
        Assert.Same(a, gm.GetBall());
        Assert.Equal(1, gm.ballDictionary[a]);
        gm.ballIndex = 1;
        Assert.Same(a, gm.GetBall());
        Assert.Equal(new[] { gm.defaultBall }, gm.ballLineup);
        Assert.Equal(0, gm.ballIndex);
    }

    [Theory]
    [InlineData(0, true, 1)]
    [InlineData(2, true, 0)]
    [InlineData(2, false, 1)]
    [InlineData(0, false, 2)]
    public void BallNextAndPreviousWrapAroundTheLineup(int start, bool next, int expected) {
        GameManager gm = Game();
        gm.currentLane = SceneKit.Asset<LaneDataScriptableObject>("Lane", ("ballLoadout", new[] { Ball("A"), Ball("B") }));
        gm.SetBallLoadout();
        gm.ballIndex = start;
        // The default ball plus A and B makes three entries, so Next from 2 wraps to 0 and
        // Previous from 0 wraps to 2.
        if (next) gm.BallNext(); else gm.BallPrevious();
        Assert.Equal(expected, gm.ballIndex);
    }
}

using UnityEngine;
using Xunit;

public class SpawnPinsTests : GameTest {
    [Fact]
    public void ResetLaneRacksTenPinsWithTheLaneGravityAndResetsThePinDisplay() {
        GameManager gm = Lane();
        // The lane scene's gravity setter.
        Make<SetPinGravity>(g => g.gravity = new Vector3(0, 5, 0), "Pin Gravity");
        PinSet oldRack = gm.laneManager.pinSetScript;
        PinDisplayManager hud = gm.uiMenuManager.pinDisplayManager;
        hud.DeactivatePin(0);
        hud.DeactivatePin(9);

        gm.ResetLane();
        Run(0.5f);

        PinSet rack = gm.laneManager.pinSetScript;
        Assert.NotSame(oldRack, rack);
        Assert.False(oldRack.pins[0].GetComponent<PinScript>().col.enabled);
        Assert.Equal(10, rack.pins.Count);
        Assert.Equal(new Vector3(0, 0, 18), rack.pins[0].transform.position);
        Assert.Equal(new Vector3(0.75f, 0, 19.5f), rack.pins[9].transform.position);
        Assert.Equal("Pin10", rack.pins[9].name);
        Rigidbody pinRb = rack.pins[3].GetComponent<Rigidbody>();
        Assert.Equal(new Vector3(0, -5, 0) * pinRb.mass, rack.pins[3].GetComponent<PinScript>()._constantForce.force);
        Assert.All(hud.pinsActive, p => Assert.True(p.activeSelf));
        Assert.All(rack.pinPresentState, Assert.True);
    }

    [Theory]
    [InlineData(GameType.Super10, "Pin Rack(Clone)", 10)]
    [InlineData(GameType.Super100, "Rack100(Clone)", 15)]
    [InlineData(GameType.Mega3, "Rack3(Clone)", 3)]
    public void TheGameTypePicksTheRack(GameType type, string rackName, int pins) {
        GameManager gm = Lane();
        LaneManager lm = gm.laneManager;
        lm.pinSet100 = Rack(lm.pinSet, "Rack100", 5);
        lm.pinSet3 = Rack(lm.pinSet, "Rack3", 2);
        gm.CurrentGameType = type;

        gm.ResetLane();
        Run(0.5f);
        Assert.Equal(rackName, lm.currentPinSet.name);
        Assert.Equal(pins, lm.pinSetScript.pins.Count);
    }

    // Another rack prefab beside the lane's one, under the same inactive prefab holder.
    static GameObject Rack(GameObject prefab, string name, int rows) {
        GameObject rack = Object.Instantiate(prefab, prefab.transform.parent);
        rack.name = name;
        rack.GetComponent<PinSet>().pinRows = rows;
        return rack;
    }
}

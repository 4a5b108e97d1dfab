using UnityEngine;
using Xunit;

public class SwitchablesTests : GameTest {
    static Color BaseColor(Obstacle_Bollard bollard) => Block(bollard.baseObjectRend, 1).GetColor("_MainColor");

    [Fact]
    public void TheBallPressingTheOnButtonSwitchesTheObstacleGroups() {
        Game();
        var group1 = new GameObject("Group1");
        var group2 = new GameObject("Group2");
        Obstacle_Bollard bollard = Make<Obstacle_Bollard>("Bollard", group1.transform);
        bollard.gameObject.AddComponent<AudioSource>();
        Rigidbody_Move_Toggle slider = Make<Rigidbody_Move_Toggle>("Slider", group2.transform);
        slider.points = new[] { Vector3.zero, new Vector3(0, 0, 2) };
        Rigidbody_Rotate_Toggle gate = Make<Rigidbody_Rotate_Toggle>("Gate", group2.transform);
        ButtonSwitcher switcher = Make<ButtonSwitcher>();
        switcher.switchGroup1 = group1;
        switcher.switchGroup2 = group2;
        switcher.buttonOn = Make<ButtonPressable>("On");
        switcher.buttonOff = Make<ButtonPressable>("Off");
        switcher.buttonOff.isOnButton = false;
        switcher.buttonOn._OnPress.AddListener(switcher.ButtonOnSwitch);
        Obstacle_BollardSwitcher fsmGroups = Make<Obstacle_BollardSwitcher>();
        fsmGroups.group1 = new[] { Make<PlayMakerFSM>("Raised") };
        fsmGroups.group2 = new[] { Make<PlayMakerFSM>("Lowered") };
        switcher.buttonOn._OnPress.AddListener(fsmGroups.SwitchGroups);
        Run(1.2f);
        Assert.Equal(bollard.transform.position, bollard.bollard.position);
        Assert.Equal(Color.red, BaseColor(bollard));
        Assert.Equal(slider.transform.position, slider.targetRB.position);
        Assert.Equal(-15f, Mathf.DeltaAngle(0, gate.targetRB.rotation.eulerAngles.y), 2);
        Assert.False(switcher.buttonOff.triggerCol.enabled);

        switcher.buttonOn.SendMessage("OnTriggerEnter", StandInBall().GetComponent<Collider>());
        Run(1.2f);
        Assert.False(switcher.buttonOn.triggerCol.enabled);
        Assert.Equal(0.05f, switcher.buttonOn.scaleObj.localScale.z, 3);
        Assert.True(switcher.buttonOff.triggerCol.enabled);
        Assert.Equal(1f, switcher.buttonOff.scaleObj.localScale.z, 3);
        Assert.Equal(bollard.transform.position + new Vector3(0, -1.55f, 0), bollard.bollard.position);
        Assert.Equal(Color.green, BaseColor(bollard));
        Assert.Equal(slider.transform.position + new Vector3(0, 0, 2), slider.targetRB.position);
        Assert.Equal(0f, Mathf.DeltaAngle(0, gate.targetRB.rotation.eulerAngles.y), 2);
        Assert.Equal("_objActivate", fsmGroups.group1[0].SentEvents[^1]);
        Assert.Equal("_objDeactivate", fsmGroups.group2[0].SentEvents[^1]);
    }

    [Fact]
    public void MoversFollowTheirPathAndCurveAndTheDisplayCarGrowsIn() {
        Game();
        Rigidbody_Move lift = Make<Rigidbody_Move>();
        lift.points = new[] { Make<Transform>("A"), Make<Transform>("B") };
        lift.points[1].position = new Vector3(0, 0, 4);
        lift.move = true;
        Rigidbody_Rotate swing = Make<Rigidbody_Rotate>();
        swing.curve = Linear();
        swing.speed = 1;
        Obstacle_CarDisplaySpawner spawner = Make<Obstacle_CarDisplaySpawner>();
        MeshRenderer body = Prefab<MeshRenderer>("Car");
        body.sharedMaterials = new Material[2];
        spawner.carPrefabs = new[] { body.gameObject };
        spawner.carMats = new[] { new Material() };
        spawner.decalMats = new[] { new Material() };

        Engine.Step(1 / 60f);
        spawner.SpawnCar();
        Run(0.5f);
        float z = lift.platform.position.z;
        Assert.InRange(z, 1.8f, 2.2f);
        Assert.Equal(7.5f, swing.targetRB.rotation.eulerAngles.y, 0);
        Transform car = spawner.spawnPos.GetChild(0);
        Assert.Equal(0.55f, car.localScale.x, 1);
        Assert.Equal(new[] { spawner.carMats[0], spawner.decalMats[0] }, car.GetComponent<Renderer>().sharedMaterials);
        Assert.True(spawner.pSys.isPlaying);

        lift.move = false;
        Run(0.6f);
        Assert.Equal(z, lift.platform.position.z, 1);
        Assert.Equal(1f, car.localScale.x);
    }
}

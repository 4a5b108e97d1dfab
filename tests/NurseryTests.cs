/*
 * The nursery is tested with a world built by Build: four clones of the launcher's ball, each with
 * a nursery script and the given skins, on a floor. Player adds a cursor limited to the floor
 * layer with two virtual cameras. The tests check four things: balls are at triple scale and both
 * skins appear under a fixed seed; SelectToy draws from both toys; in free mode D walks the cursor
 * along the ground and Z raises camera B; and in inspect mode D moves to the next ball while Q
 * drives the orbit axis only while it is held.
 */
using System.Linq;
using Cinemachine;
using Example;
using UnityEngine;
using Xunit;

public class NurseryTests : GameTest {
    GameManager gm;
    NurseryManager nursery;

    // Nursery balls are clones of the game's ball with the nursery script, each given a random skin.
    void Build(params SkinScriptableObject[] skins) {
        gm = Game();
        gm.defaultSkin = Skin("Default Skin");
        nursery = Make<NurseryManager>("Nursery");
        nursery.balls = new BowlingBallNursery[4];
        for (int i = 0; i < nursery.balls.Length; i++) {
            // The clones stand 2 units apart at x = 0, 2, 4 and 6, at height 0.5 and z 5.
            GameObject ball = Object.Instantiate(gm.ballLauncher.ball, new Vector3(i * 2, 0.5f, 5), Quaternion.identity);
            BowlingBallNursery b = nursery.balls[i] = ball.AddComponent<BowlingBallNursery>();
            b.ballScript = ball.GetComponent<BowlingBall>();
            b.ballScript.ballData = gm.defaultBall;
            b.skins = skins;
        }
        Floor(40);
    }

    NurseryPlayer Player() => Make<NurseryPlayer>(p => {
        p.nurseryManager = nursery;
        p.mask = 1 << LaneScene.FloorLayer;
        p.vCams = new[] { Make<CinemachineVirtualCamera>("Cam A"), Make<CinemachineVirtualCamera>("Cam B") };
        p.transform.position = new Vector3(0, 1, 0);
    }, "Nursery Player");

    [Fact]
    public void NurseryBallsGetARandomSkinAtThreeTimesTheirScale() {
        // A fixed seed makes the random skin draws repeat, so the check that both skins appear
        // always gives the same result.
        Random.InitState(3);
        SkinScriptableObject[] skins = { Skin("Red"), Skin("Blue") };
        Build(skins);
        Engine.Step(1 / 60f);
        var used = nursery.balls.Select(b => {
            Assert.Equal(Vector3.one * 3, b.transform.localScale);
            // The texture in material 0's block on the "ballRend" child tells which skin the ball
            // got.
            Texture shown = Block(b.transform.Find("ballRend").GetComponent<Renderer>(), 0).GetTexture("_MainTex");
            return skins.Single(s => s.BallTexture == shown);
        });
        Assert.Equal(2, used.Distinct().Count());

        nursery.toys = new[] { new GameObject("Duck"), new GameObject("Block") };
        // Twenty draws from two toys are expected to return both.
        Assert.Equal(2, Enumerable.Range(0, 20).Select(_ => nursery.balls[0].SelectToy()).Distinct().Count());
    }

    [Fact]
    public void TheCursorWalksTheGroundAndTheInspectCameraOrbitsTheChosenBall() {
        Build(Skin("Red"));
        NurseryPlayer player = Player();
        Engine.Step(1 / 60f);
        Assert.Contains("Nursery", gm.turnFlowFSM.SentEvents);

        Hold(KeyCode.D, 0.5f);
        Hold(KeyCode.Z, 0.05f);
        // Half a second of D moves the cursor about 5 units along x, and the cursor drops from y 1
        // to the ground at y 0.
        Assert.InRange(player.transform.position.x, 4.5f, 5.5f);
        Assert.Equal(new Vector3(0, 0, 0), new Vector3(0, player.transform.position.y, player.transform.position.z));
        // Z leaves camera A at 0 and raises camera B to 1001, while the inspect camera stays at 0.
        Assert.Equal(new[] { 0, 1001 }, player.vCams.Select(c => c.Priority));
        Assert.Equal(0, player.vInspectCam.Priority);

        player.nurseryMode = NurseryMode.BallInspect;
        player.targetBallOffset = new Vector3(0, 1, -3);
        Hold(KeyCode.D, 0.05f);
        Transform second = nursery.balls[1].transform;
        Assert.Equal(1002, player.vInspectCam.Priority);
        Assert.Same(second, player.vInspectCam.m_LookAt);
        // D moves from ball 0 to ball 1, and the player sits at that ball's position plus
        // targetBallOffset.
        Assert.Equal(second.position + player.targetBallOffset, player.transform.position);
        var orbit = player.vInspectCam.GetCinemachineComponent<CinemachineOrbitalTransposer>();
        Input.PressKey(KeyCode.Q);
        Run(0.1f);
        // Holding Q sets the orbit input axis to 1, and one step after release it is back to 0.
        Assert.Equal(1f, orbit.m_XAxis.m_InputAxisValue);
        Input.ReleaseKey(KeyCode.Q);
        Engine.Step(1 / 60f);
        Assert.Equal(0f, orbit.m_XAxis.m_InputAxisValue);
    }
}

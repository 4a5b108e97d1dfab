// The one scene-building helper the tests share: a clean engine and save folder per test, the game's
// lane scene from the example, and a guard that no frame of the test logged an error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable {
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;
    protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected GameTest() {
        Engine.Reset();
        Application.persistentDataPath = SaveDir;
        Console.SetOut(log);
    }

    /// <summary>Everything the game logged so far.</summary>
    protected string Log => log.ToString();

    /// <summary>The persistent game objects, started (GameManager.Start has run).</summary>
    protected static GameManager Game() {
        GameManager gm = LaneScene.Build();
        Engine.Step(1 / 60f);
        return gm;
    }

    protected static GameManager Lane() => LaneScene.Open();

    protected static void Throw(GameManager gm, int pins) => LaneScene.Throw(gm, pins);

    protected static string LastEvent(GameManager gm) => LaneScene.LastEvent(gm);

    protected static void Run(float seconds) => LaneScene.Run(seconds);

    protected static T Make<T>(string name = null, Transform parent = null) where T : Component => SceneKit.Make<T>(parent, name);

    /// <summary>An object built inactive (engine components `with` first), filled, set, then woken, as a scene holds it;
    /// Make&lt;T&gt;(null, name) builds one with nothing to set.</summary>
    protected static T Make<T>(Action<T> set, string name = null, Transform parent = null, params Type[] with) where T : Component =>
        SceneKit.Make(parent, name, set, with);

    /// <summary>A prefab: an object under an inactive holder, so it never runs itself; its clones are active.</summary>
    protected static T Prefab<T>(string name) where T : Component {
        var holder = new GameObject("Prefabs");
        holder.SetActive(false);
        return Make<T>(name, holder.transform);
    }

    /// <summary>The selected ball (or the given one, added to the lineup) launched at half power and rolling
    /// with its ability unlocked, as the turn flow leaves it once the ball is thrown.</summary>
    protected static BowlingBall Thrown(GameManager gm, BowlingBallScriptableObject data = null) {
        if (data != null) {
            gm.AddBall(data);
            gm.ballIndex = gm.ballLineup.IndexOf(data);
        }
        gm.powerMeter.fillPercentPower = 0.5f;
        gm.LaunchBall();
        gm.currentState = GameState.BallThrown;
        Engine.Step(1 / 60f);
        BowlingBall ball = gm.laneManager.currentBall.GetComponent<BowlingBall>();
        ball.abilityActivated = false;
        return ball;
    }

    /// <summary>An object that only stands in for the ball where its tag and body matter.</summary>
    protected static GameObject StandInBall(Vector3 position = default) {
        var ball = new GameObject("Ball") { tag = "Ball" };
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<SphereCollider>();
        ball.transform.position = position;
        return ball;
    }

    /// <summary>A floor of the given width and depth on the lane-floor layer, its top at y = 0.</summary>
    protected static BoxCollider Floor(float size) {
        var floor = new GameObject("Floor") { layer = LaneScene.FloorLayer }.AddComponent<BoxCollider>();
        floor.size = new Vector3(size, 1, size);
        floor.center = new Vector3(0, -0.5f, 0);
        return floor;
    }

    /// <summary>Holds a key for the given seconds of frames, then releases it and steps the frame that sees the release.</summary>
    protected static void Hold(KeyCode key, float seconds = 1 / 60f) {
        Input.PressKey(key);
        Run(seconds);
        Input.ReleaseKey(key);
        Engine.Step(1 / 60f);
    }

    /// <summary>The UI's menu script, on the menu object of the persistent UI.</summary>
    protected static MenuScript Menu(GameManager gm) => gm.uiMenuManager.uiMenu.GetComponent<MenuScript>();

    /// <summary>The object the menu-swap graph of the menu swaps to.</summary>
    protected static GameObject Target(MenuScript menu) => menu.menuSwapFSM.FsmVariables.FindFsmGameObject("menuTarget").Value;

    /// <summary>A saved stat's total.</summary>
    protected static int Stat(GameManager gm, string name) => ES3.Load(name, gm.saveName, 0);

    /// <summary>An achievement asset (named by its Steam id) with the skins and worlds it unlocks, none by default.</summary>
    protected static UnlockScriptableObject Achievement(string name, string id = null,
            SkinScriptableObject[] skins = null, WorldDataScriptableObject[] worlds = null) =>
        SceneKit.Asset<UnlockScriptableObject>(id ?? "ACH " + name, ("achievementName", name),
            ("skinUnlocks", skins ?? new SkinScriptableObject[0]), ("worldUnlocks", worlds ?? new WorldDataScriptableObject[0]));

    /// <summary>A ball skin asset, shown under its asset name unless shownAs is given.</summary>
    protected static SkinScriptableObject Skin(string name, string shownAs = "") =>
        SceneKit.Asset<SkinScriptableObject>(name, ("nameOverride", shownAs));

    /// <summary>A world asset, named in the menu as its asset name, with its lanes.</summary>
    protected static WorldDataScriptableObject World(string name, params LaneDataScriptableObject[] lanes) =>
        SceneKit.Asset<WorldDataScriptableObject>(name, ("worldName", name), ("lanes", lanes));

    /// <summary>A curve from (0, 0) to (1, 1) with slope 1: its value is its time.</summary>
    protected static AnimationCurve Linear() => new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));

    /// <summary>A renderer's property block, of one material or (by default) of the whole renderer.</summary>
    protected static MaterialPropertyBlock Block(Renderer r, int material = -1) {
        var block = new MaterialPropertyBlock();
        if (material < 0) r.GetPropertyBlock(block);
        else r.GetPropertyBlock(block, material);
        return block;
    }

    /// <summary>Whether a source of the pool last played the clip.</summary>
    protected static bool Played(AudioSource[] pool, AudioClip clip) => pool.Any(s => s.lastPlayedClip == clip);

    /// <summary>The sources of the pool playing the clip now.</summary>
    protected static IEnumerable<AudioSource> Playing(AudioSource[] pool, AudioClip clip) => pool.Where(s => s.isPlaying && s.clip == clip);

    /// <summary>Whether two vectors or values are within tol (by default a change of about a hundredth).</summary>
    protected static bool Near(Vector3 a, Vector3 b, float tol = 0.01f) => Vector3.Distance(a, b) < tol;
    protected static bool Near(float a, float b, float tol = 0.01f) => Math.Abs(a - b) < tol;

    /// <summary>Asserts a vector within tol (by default 1e-3) of the expected one.</summary>
    protected static void AssertNear(Vector3 expected, Vector3 actual, float tol = 1e-3f) =>
        Assert.True(Near(expected, actual, tol), $"{expected} != {actual}");

    public void Dispose() {
        Console.SetOut(console);
        Engine.Reset();
        if (Directory.Exists(SaveDir)) Directory.Delete(SaveDir, true);
        Assert.DoesNotContain("[Error]", Log);
    }
}

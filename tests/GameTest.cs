// The one scene-building helper the tests share: a clean engine and save folder per test, the game's
// lane scene from the example, and a guard that no frame of the test logged an error.
using System;
using System.IO;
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

    /// <summary>The game on its lane, as the turn flow leaves it before the first throw: lineup set, pins racked.</summary>
    protected static GameManager Lane() {
        GameManager gm = Game();
        gm.LoadLane();
        Run(2.5f);
        gm.SetBallLoadout();
        gm.ResetLane();
        Run(0.5f);
        return gm;
    }

    /// <summary>One throw as the turn flow runs it: launch, the host knocks pins, detect, clean up.</summary>
    protected static void Throw(GameManager gm, int pins) {
        if (LastEvent(gm) == "FrameAdvance") {
            gm.ResetLane();
            Run(0.5f);
        }
        gm.LaunchBall();
        Run(0.2f);
        LaneScene.KnockPins(gm, pins);
        gm.DetectPins();
        gm.CleanupPins();
        Run(2.5f);
    }

    protected static string LastEvent(GameManager gm) {
        var events = gm.turnFlowFSM.SentEvents;
        return events.Count == 0 ? null : events[events.Count - 1];
    }

    protected static void Run(float seconds) => LaneScene.Run(seconds);

    protected static T Make<T>(string name = null, Transform parent = null) where T : Component => SceneKit.Make<T>(parent, name);

    public void Dispose() {
        Console.SetOut(console);
        Engine.Reset();
        if (Directory.Exists(SaveDir)) Directory.Delete(SaveDir, true);
        Assert.DoesNotContain("[Error]", Log);
    }
}

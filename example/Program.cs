// The start: does Unity's part for one lane. It builds the game's objects, loads the lane through the
// game's own GameManager.LoadLane, and for each throw calls what the turn-flow graph would call, with
// the host's "physics" knocking over the given number of standing pins.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Example {
    public static class Program {
        public static int Main(string[] args) {
            var throws = new List<int>();
            foreach (string a in args) {
                if (!int.TryParse(a, out int n) || n < 0) {
                    Console.Error.WriteLine("Not a pin count: " + a);
                    Console.Error.WriteLine("Usage: dotnet run --project example -- <pins knocked per throw...>");
                    return 2;
                }
                throws.Add(n);
            }

            GameManager gm = LaneScene.Build();
            Engine.Step(1 / 60f);
            gm.LoadLane();
            LaneScene.Run(2.5f);
            gm.SetBallLoadout();
            PlayMakerFSM flow = gm.turnFlowFSM;
            bool newRack = true;
            foreach (int pins in throws) {
                if (gm.frameManager.isGameFinished) break;
                if (newRack) {
                    gm.ResetLane();
                    LaneScene.Run(0.5f);
                }
                gm.LaunchBall();
                LaneScene.Run(0.5f);
                LaneScene.KnockPins(gm, pins);
                gm.DetectPins();
                gm.CleanupPins();
                LaneScene.Run(2.5f);
                string last = flow.SentEvents[flow.SentEvents.Count - 1];
                newRack = last == "FrameAdvance";
                if (last != "NextThrow") Console.WriteLine(LaneScene.RowText(gm.uiFrames));
            }

            if (gm.frameManager.isGameFinished) {
                UI_ResultsDisplay results = LaneScene.ShowResults(gm);
                Console.WriteLine("Final score: " + results.scoreCurrent.text);
                Console.WriteLine("Best score before this game: " + results.scoreBest.text);
            }
            else {
                Console.WriteLine("Game not finished after " + throws.Count + " throws.");
            }
            Console.WriteLine("Best score saved: " + ES3.Load(gm.currentLane.name + "_score", gm.saveName, 0));
            return 0;
        }
    }
}

// The start: does Unity's part for one lane. It builds the game's objects, loads the lane through the
// game's own GameManager.LoadLane, and for each throw calls what the turn-flow graph would call, with
// the host's "physics" knocking over the given number of standing pins.
using System;
using System.Collections.Generic;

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

            GameManager gm = LaneScene.Open();
            foreach (int pins in throws) {
                if (gm.frameManager.isGameFinished) break;
                LaneScene.Throw(gm, pins);
                if (LaneScene.LastEvent(gm) != "NextThrow") Console.WriteLine(LaneScene.RowText(gm.uiFrames));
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

// Stand-in for Steamworks.NET: Steam is always "initialized" and the achievements set in this run
// are kept in memory (cleared by Engine.Reset), so the game's own mirror-to-Steam path runs.
using System.Collections.Generic;

public class SteamManager : UnityEngine.MonoBehaviour {
    public static bool Initialized => true;
}

namespace Steamworks {
    public static class SteamUserStats {
        private static readonly HashSet<string> achieved = new HashSet<string>();

        static SteamUserStats() {
            UnityEngine.Engine.OnReset += () => achieved.Clear();
        }

        public static bool GetAchievement(string name, out bool achievedFlag) {
            achievedFlag = achieved.Contains(name);
            return true;
        }

        public static bool SetAchievement(string name) {
            achieved.Add(name);
            return true;
        }

        public static bool StoreStats() => true;
    }
}

/*
 * Checks how the unlock manager keeps achievements and stats: unlocking on awake, queueing by name
 * or by asset, saving through ES3, mirroring to Steam, and a game-mode button reacting to a saved
 * achievement. The theories run each case with cheats on and off, and expect nothing to be saved,
 * queued or added while cheats are active.
 */
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AchievementsTests : GameTest {
    /// <summary>
    /// Reads the achieved flag back through Steamworks and ignores the call's return value.
    /// </summary>
    static bool OnSteam(string steamId) {
        SteamUserStats.GetAchievement(steamId, out bool achieved);
        return achieved;
    }

    [Fact]
    public void AnAchievementUnlockedOnAwakeIsSavedQueuedMirroredToSteamAndOpensItsGameMode() {
        GameManager gm = Game();
        UnlockScriptableObject strike = Achievement("First Strike", "ACH_STRIKE");
        Make<UnlockAchievementOnAwake>("Unlock").unlockData = new[] { strike };
        Make<UnlockAchievementOnAwake>("Unlock None").unlockData = new UnlockScriptableObject[0]; // an empty inspector array
        Engine.Step(1 / 60f);

        // The check is made only after a frame has run, so the awake unlock has already been saved
        // when it looks.
        var check = Make<GamemodeAchievementCheck>(c => c.achName = "First Strike", "Mode");

        Assert.Equal(new[] { strike }, gm.unlockManager.unlockQueue);
        Assert.True(gm.unlockManager.unlockWaiting);
        Assert.True(ES3.Load("First Strike", gm.saveName, false));
        Assert.True(OnSteam("ACH_STRIKE"));
        Assert.True(check.GetComponentInChildren<Button>().interactable);
        Assert.Same(check.imUnlocked, check.GetComponentInChildren<Image>().sprite);
    }

    [Theory]
    [InlineData(false, 1)]
    [InlineData(true, 0)]
    public void AnAchievementIsSavedAndQueuedOnceAndNotAtAllWhileCheatsAreOn(bool cheats, int queued) {
        GameManager gm = Game();
        gm.cheatsActive = cheats;
        UnlockScriptableObject spare = Achievement("First Spare", "ACH_SPARE");
        gm.unlockManager.achievementList.Add(spare);

        // The same achievement is added by name and then by asset; with cheats off, one queue
        // entry is expected, so the second call adds no duplicate.
        gm.unlockManager.AddToQueue("First Spare"); // by name, as the results screen unlocks
        gm.unlockManager.AddToQueue(spare);

        Assert.Equal(queued, gm.unlockManager.unlockQueue.Count);
        Assert.Equal(!cheats, ES3.Load("First Spare", gm.saveName, false));
        Assert.Equal(!cheats, OnSteam("ACH_SPARE"));
    }

    [Theory]
    [InlineData("s_Strikes", false, 7)]
    [InlineData("s_Strikes", true, 0)]
    [InlineData("s_Typo", false, -1)]
    public void StatsAddUpOnlyForListedNamesAndNotWhileCheatsAreOn(string stat, bool cheats, int total) {
        GameManager gm = Game();
        gm.cheatsActive = cheats;

        // s_Strikes sums 3 + 4 to 7, while s_Typo still reads -1 after both saves because it is
        // not a listed stat name.
        gm.unlockManager.SaveStat(stat, 3);
        gm.unlockManager.SaveStat(stat, 4);

        Assert.Equal(total, gm.unlockManager.LoadStat(stat));
    }
}

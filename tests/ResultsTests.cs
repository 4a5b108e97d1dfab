using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ResultsTests : GameTest {
    static string Key(GameManager gm) => gm.currentLane.name + "_score";

    static void Play(GameManager gm) {
        for (int i = 0; i < 6; i++) { Throw(gm, 3); Throw(gm, 4); }
    }

    [Fact]
    public void AFinishedGameShowsBothScoresSavesTheNewBestAndAwardsItsMedals() {
        GameManager gm = Lane();
        SceneKit.Set(gm.currentLane, "scoreBronze", 30);
        SceneKit.Set(gm.currentLane, "scoreSilver", 40);
        UI_ResultsDisplay results = gm.GetComponentInChildren<UI_ResultsDisplay>(true);
        results.medalBronze.AddComponent<Image>();
        SceneKit.Fill(results.medalBronze.AddComponent<MedalAppear>());
        gm.uiMenuManager.frameResultsDisplay.newRecord.SetActive(false);
        Play(gm);
        LaneScene.ShowResults(gm);
        Assert.Equal(("0", "42"), (results.scoreBest.text, results.scoreCurrent.text));
        Assert.Equal(42, ES3.Load(Key(gm), gm.saveName, 0));
        Assert.True(gm.uiMenuManager.frameResultsDisplay.newRecord.activeSelf);
        Assert.Equal(new[] { true, true, false, false },
            new[] { results.medalBronze, results.medalSilver, results.medalGold, results.medalStar }.Select(m => m.activeSelf));
        Assert.Equal(1f, results.medalBronze.transform.localScale.x, 3);
        Assert.Equal(Color.black, results.medalBronze.GetComponent<Image>().color);
        Assert.True(results.navButtons.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(60, 42, 60, false)]
    [InlineData(42, 42, 42, false)]
    [InlineData(10, 42, 42, true)]
    public void OnlyAHigherScoreIsSavedAsTheNewBest(int best, int score, int saved, bool record) {
        GameManager gm = Lane();
        ES3.Save(Key(gm), best, gm.saveName);
        gm.uiMenuManager.frameResultsDisplay.newRecord.SetActive(false);
        gm.frameManager.finalScore = score;
        UI_ResultsDisplay results = LaneScene.ShowResults(gm);
        Assert.Equal(best.ToString(), results.scoreBest.text);
        Assert.Equal(saved, ES3.Load(Key(gm), gm.saveName, 0));
        Assert.Equal(record, gm.uiMenuManager.frameResultsDisplay.newRecord.activeSelf);
    }

    [Theory]
    [InlineData(49, false, new[] { false, false, false, false })]
    [InlineData(100, true, new[] { true, true, false, true })]
    [InlineData(150, false, new[] { true, true, true, false })]
    public void MedalsFollowTheLaneThresholdsAndTheStarItsSavedFlag(int score, bool star, bool[] shown) {
        GameManager gm = Lane();
        ES3.Save(gm.currentLane.name + "_star", star, gm.saveName);
        gm.frameManager.finalScore = score;
        UI_ResultsDisplay results = LaneScene.ShowResults(gm);
        Assert.Equal(shown, new[] { results.medalBronze, results.medalSilver, results.medalGold, results.medalStar }.Select(m => m.activeSelf));
    }

    [Theory]
    [InlineData(GameType.BowlTen, 180, true)]
    [InlineData(GameType.Super10, 180, false)]
    [InlineData(GameType.BowlTen, 179, false)]
    public void APerfectGameIsOnly180InBowlTen(GameType type, int score, bool perfect) {
        GameManager gm = Lane();
        var perfectGame = Achievement("Perfect Game");
        gm.unlockManager.achievementList.Add(perfectGame);
        gm.CurrentGameType = type;
        gm.frameManager.finalScore = score;
        LaneScene.ShowResults(gm);
        Assert.Equal(perfect, gm.unlockManager.unlockQueue.Contains(perfectGame));
        Assert.Equal(perfect, ES3.Load("Perfect Game", gm.saveName, false));
    }

    [Fact]
    public void TheSavedScoreIsTheLaneMenusBestUntilTheSaveIsCleared() {
        GameManager gm = Lane();
        Play(gm);
        gm.SaveCurrentScore();
        gm.EndTutorial();
        Menu_LaneDisplay menu = Make<Menu_LaneDisplay>(null, "Lane Menu", Menu(gm).transform);
        Run(0.1f);
        Assert.Equal("42", menu.scoreBest.text);
        gm.ClearSave();
        menu.MenuActivating();
        Assert.Equal("0", menu.scoreBest.text);
        Assert.False(ES3.Load("TutorialFinished", gm.saveName, false));
    }

    [Fact]
    public void ALockedTrophyShowsTheLockedMaterialOnItsModel() {
        var trophy = new GameObject("Trophy").AddComponent<TrophyScript>();
        trophy.lockedMat = new Material();
        MeshRenderer model = Make<MeshRenderer>("Model", trophy.transform);
        Engine.Step(1 / 60f);
        trophy.LockTrophy();
        Assert.Same(trophy.lockedMat, model.sharedMaterial);
    }
}
